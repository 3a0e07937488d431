/*
 * Three states with fixed numeric values: CLEAN 0, REGENERATED 1, UNCLEAN 2.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

public enum OutputWindow
{
	CLEAN = 0,
	REGENERATED = 1,
	UNCLEAN = 2
}

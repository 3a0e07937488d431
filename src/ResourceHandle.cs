/*
 * Option values as separate bits, with CLASSIC as zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

public enum ResourceHandle
{
	CLASSIC = 0,
	NORTC = 1,
	NOEOL = 2,
	BYTEALIGN = 4,
	WORDALIGN = 8,
	/// <summary>
	/// Shares value 1 with NORTC; the two compare equal.
	/// </summary>
	CLASSF = 1
}

/*
 * Holds scan data in public mutable fields. The three-argument constructor sets Index, Depth and
 * Value, while Rank stays 0 and Handle stays null until assigned.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal sealed class ScanEntry {

	public int Index;

	public int Depth;

	public int Rank;

	public byte Value;

	public ResourceHandle2 Handle = null;

	public ScanEntry() : base() {
	}

	public ScanEntry(int index, int depth, byte value) : base() {
		this.Index = index;
		this.Depth = depth;
		this.Value = value;
	}
}

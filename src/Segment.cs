/*
 * Holds values fixed at construction, with only the label changeable later, through the internal
 * SetLabel.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class Segment
{
	private FaxConstants source;

	private short x;

	private short y;

	private Territory format;

	private short kind;

	private bool isHidden;

	private bool isLocked;

	private string label;

	public Segment(FaxConstants A_0, short A_1, short A_2, Territory A_3, short A_4, bool A_5, bool A_6, string A_7)
	{
		source = A_0;
		x = A_1;
		y = A_2;
		format = A_3;
		kind = A_4;
		isHidden = A_5;
		isLocked = A_6;
		label = A_7;
	}

	public override string ToString()
	{
		// With a kind of 65 and a non-empty label, the label is shown; otherwise the source's own
		// text is used. When kind is 65, label must not be null, since its Length is read.
		return (kind == 65 && label.Length != 0) ? label : source.ToString();
	}

	public FaxConstants Source()
	{
		return source;
	}

	public short X()
	{
		return x;
	}

	public short Y()
	{
		return y;
	}

	public Territory Format()
	{
		return format;
	}

	public short Kind()
	{
		return kind;
	}

	public bool IsHidden()
	{
		return isHidden;
	}

	public bool IsLocked()
	{
		return isLocked;
	}

	public string Label()
	{
		return label;
	}

	/// <summary>
	/// A new label changes what ToString returns only while kind is 65.
	/// </summary>
	internal void SetLabel(string A_0)
	{
		label = A_0;
	}
}

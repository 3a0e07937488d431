/*
 * Declares an enumerable contract with read-only Row, Column, Width and Height and many overloaded
 * Apply, SetItem, SetOption and SetStyle members; the effect of each call is defined by the
 * implementing class.
 */
using System.Collections;
using System.IO;

internal interface ChildList : IEnumerable
{
	void Apply(object p0);

	void SetItem(object p0);

	void Apply(bool p0);

	int Row
	{
		get;
	}

	int Column
	{
		get;
	}

	void SetItem(bool p0);

	void SetOption(bool p0);

	void SetStyle(bool p0);

	void Apply(CellHorizontalAlign p0);

	void Apply(ReadingOrder p0);

	void Apply(CellVerticalAlignment p0);

	void Apply(int p0);

	void SetHidden(bool p0);

	void SetItem(int p0);

	void SetOption(int p0);

	double Width
	{
		get;
	}

	double Height
	{
		get;
	}

	void Apply(double p0);

	void SetItem(double p0);

	void SetAutoFit(bool p0);

	void Select();

	void Clear();

	void Apply(RangeParser p0, RangeOptions p1, bool p2);

	void SetOption(object p0);

	void Apply(object p0, RangeOptions p1);

	void SetStyle(object p0);

	void SetItem(object p0, RangeOptions p1);

	void Activate();

	void Delete();

	void Reset();

	void Apply(CellStyle p0);

	void Refresh();

	void Apply(CellFormat p0);

	/// <summary>
	/// Takes another instance of this same interface and reports the outcome as a bool, like the
	/// two loaders below, one reading from a string and one from a Stream, each with a BiffVersion.
	/// </summary>
	bool Apply(ChildList p0);

	bool Apply(string p0, BiffVersion p1);

	bool Apply(Stream p0, BiffVersion p1);

	/// <summary>
	/// Redeclares IEnumerable's member, so a single public GetEnumerator in an implementer
	/// satisfies both.
	/// </summary>
	IEnumerator GetEnumerator();

	void Reset2();
}

using System.Runtime.CompilerServices;

internal interface RangeBase
{
	void WriteText(string p0);

	/// <summary>
	/// Emitted as "Cells". It returns RangeBase, so lookups can chain, for example range[1,
	/// 2].WriteText(text).
	/// </summary>
	[IndexerName("Cells")]
	RangeBase this[int rowInd, int columnInd]
	{
		get;
	}

	RangeBase SubrangeFrom(int p0);
}

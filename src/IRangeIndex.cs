/// <summary>
/// Maps names, spans and key pairs to int ids and back; the Try methods report through a bool and
/// out parameters, and GetCell returns an EvalResult plus an object.
/// </summary>
internal interface IRangeIndex
{
	int LookupNamePair(string p0, string p1);

	int LookupSpanRange(int p0, int p1);

	int FindKeyPairByIds(int p0, int p1);

	bool TryGetName(int p0, out string p1);

	bool TryGetSpanInfo(int p0, out int p1, out int p2, out int p3);

	bool TryGetSpanById(int p0, out int p1, out int p2, out int p3);

	EvalResult GetCell(int p0, int p1, int p2, out object p3);

	bool TryGetCellInfo(int p0, out int p1, out int p2, out int p3, out int p4);

	int ResolveHeight(int p0);

	int GetSize(int p0);

	int FindWithin(string p0, int p1);

	bool IsInternal(int p0);
}

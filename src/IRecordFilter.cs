/// <summary>
/// Filters a RecordSource with a LayerPainter and FilterOptions, returning nothing.
/// </summary>
internal interface IRecordFilter
{
	void Filter(LayerPainter p0, RecordSource p1, FilterOptions p2);
}

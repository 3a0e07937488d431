/// <summary>
/// The chart of a chart object: the records of its substream, from its BOF to its EOF, which
/// follow the object's OBJ record in the sheet (ChartShape keeps them).
/// </summary>
internal sealed class ShapeId
{
    private readonly RecordWriter records;

    public ShapeId(RecordWriter records)
    {
        this.records = records;
    }

    public RecordWriter GetRecords()
    {
        return records;
    }
}

/// <summary>
/// What a worksheet cell holds: nothing, a shared string, a number (Double for one read as a
/// floating-point record), a formula or a logical.
/// </summary>
internal enum CellKind : byte
{
    Empty,
    String,
    Number,
    Double,
    Formula,
    Boolean,
}

/// <summary>
/// Whether a sheet shows in the workbook's tabs; the value is the BOUNDSHEET record's state byte.
/// </summary>
internal enum CellState : byte
{
    Visible = 0,
    Hidden = 1,
}

/// <summary>
/// The form of a cell reference in a formula: one cell or an area, on the formula's own sheet or
/// (3d) on sheets named through the external sheet table, or such a reference that was deleted.
/// </summary>
internal enum OpKind
{
    Reference,
    Area,
    Reference3d,
    Area3d,
    ReferenceError3d,
    AreaError3d,
}

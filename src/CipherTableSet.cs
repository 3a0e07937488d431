/// <summary>
/// Configures a ValueMap with fixed tables. The base constructor receives two BlockTransform
/// instances, the literal 16, the sixteen-entry Items array and a string that StringTable returns
/// for a numeric key. Both BlockTransform instances take the same four BlockTransform constants and
/// differ only in their last argument. The class declares nothing beyond its constructor and three
/// static tables, so every instance gets identical arguments and all behaviour comes from ValueMap
/// and BlockTransform. The tables are static readonly fields with initializers, which the runtime
/// sets up before the first instance is constructed, so they are filled in when the base arguments
/// are evaluated.
/// </summary>
internal sealed class CipherTableSet
    : ValueMap
{
    /// <summary>
    /// CodeLengths goes to the first BlockTransform and Columns to the second. Swapping them hands
    /// ValueMap each table in the other's place. Each call builds new BlockTransform objects, but
    /// the arrays passed in are the shared static fields.
    /// </summary>
    public CipherTableSet()
        : base(
            new BlockTransform(
                BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, CodeLengths),
            16,
            new BlockTransform(
                BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, Columns),
            Items,
            StringTable.GetString2(1267853716)
        )
    {}

    /// <summary>
    /// Thirty-two aejb calls of eight values each, 256 values in all, ranging from 0 to 15. The
    /// first sixteen rows are mostly 1s with a few 0s. Later rows climb in runs through 2, 4, 5, 6
    /// and 8 up to 15, and the last row ends with two 0s. Any edit changes what the first
    /// BlockTransform receives.
    /// </summary>
    private static readonly int[] CodeLengths =
        new int[]
        {
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 0, 0),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 0, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                2, 2, 2, 2, 3, 3, 3, 3),
            BlockTransform.aejb(
                4, 4, 4, 4, 4, 4, 4, 4),
            BlockTransform.aejb(
                4, 4, 4, 4, 4, 4, 4, 4),
            BlockTransform.aejb(
                4, 4, 4, 4, 4, 4, 4, 4),
            BlockTransform.aejb(
                5, 5, 5, 5, 5, 5, 5, 5),
            BlockTransform.aejb(
                5, 5, 5, 5, 5, 5, 5, 5),
            BlockTransform.aejb(
                5, 5, 5, 5, 5, 5, 5, 5),
            BlockTransform.aejb(
                5, 5, 5, 5, 5, 5, 5, 5),
            BlockTransform.aejb(
                0, 0, 6, 6, 6, 6, 6, 6),
            BlockTransform.aejb(
                6, 6, 6, 6, 6, 6, 6, 6),
            BlockTransform.aejb(
                6, 6, 6, 6, 6, 6, 6, 6),
            BlockTransform.aejb(
                6, 6, 6, 6, 6, 6, 6, 6),
            BlockTransform.aejb(
                7, 8, 8, 8, 8, 8, 8, 8),
            BlockTransform.aejb(
                8, 8, 8, 8, 8, 9, 8, 8),
            BlockTransform.aejb(
                10, 11, 11, 11, 11, 11, 11, 11),
            BlockTransform.aejb(
                12, 13, 13, 13, 14, 15, 0, 0),
        };
    /// <summary>
    /// Twenty-six aejb calls of eight values each, 208 values in all, ranging from 0 to 12. The
    /// first two rows hold 0 once and each of 3 through 12 once. After rows of all 1s and all 2s,
    /// rows alternate between all 1s and rows with runs of 5, 7, 9, 12 or 0 in the middle.
    /// </summary>
    private static readonly int[] Columns =
        new int[]
        {
            BlockTransform.aejb(
                1, 0, 1, 1, 1, 1, 12, 10),
            BlockTransform.aejb(
                9, 11, 8, 7, 6, 5, 4, 3),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                2, 2, 2, 2, 2, 2, 2, 2),
            BlockTransform.aejb(
                2, 2, 2, 2, 2, 2, 2, 2),
            BlockTransform.aejb(
                1, 1, 5, 5, 5, 5, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 5, 5, 5, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 7, 7, 7, 7, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 7, 7, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 9, 9, 9, 9, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 9, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 12, 12, 12, 12, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 12, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 12, 12, 12, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
            BlockTransform.aejb(
                1, 1, 0, 0, 0, 0, 1, 1),
            BlockTransform.aejb(
                1, 1, 1, 1, 1, 1, 1, 1),
        };
    /// <summary>
    /// Sixteen plain integers from 0 to 6, passed to ValueMap directly without going through aejb.
    /// </summary>
    private static readonly int[] Items =
        new int[]
        {
            0, 1, 0, 0, 0, 0, 2, 3,
            3, 3, 4, 4, 5, 5, 6, 6,
        };
}

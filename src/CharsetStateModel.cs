/// <summary>
/// The state machine of Shift_JIS: 0x81-0x9F and 0xE0-0xEF lead a two-byte character, 0xA1-0xDF
/// are single-byte katakana.
/// </summary>
internal sealed class CharsetStateModel : ValueMap
{
    /// <summary>
    /// Both tables are wrapped in a BlockTransform built from the same four BlockTransform
    /// constants, so the base reads them the same way. The class table comes first, then the count
    /// 6, then the state table, the per-class lengths and the charset name.
    /// </summary>
    public CharsetStateModel()
        : base(new BlockTransform(BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, ClassTable), 6,
            new BlockTransform(BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, StateTable), CharLengths, "Shift_JIS")
    {
    }

    /// <summary>
    /// Thirty-two rows of eight values give 256 values, one for each possible byte value;
    /// BlockTransform.aejb combines each row of eight into one int.
    /// </summary>
    private static readonly int[] ClassTable = new int[]
    {
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 0, 0),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 0, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 1),
        BlockTransform.aejb(3, 3, 3, 3, 3, 3, 3, 3),
        BlockTransform.aejb(3, 3, 3, 3, 3, 3, 3, 3),
        BlockTransform.aejb(3, 3, 3, 3, 3, 3, 3, 3),
        BlockTransform.aejb(3, 3, 3, 3, 3, 3, 3, 3),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(3, 3, 3, 3, 3, 3, 3, 3),
        BlockTransform.aejb(3, 3, 3, 3, 3, 4, 4, 4),
        BlockTransform.aejb(4, 4, 4, 4, 4, 4, 4, 4),
        BlockTransform.aejb(4, 4, 4, 4, 4, 0, 0, 0)
    };

    /// <summary>
    /// Three rows of eight values, each row combined into one int by BlockTransform.aejb like the
    /// class table.
    /// </summary>
    private static readonly int[] StateTable = new int[]
    {
        BlockTransform.aejb(1, 0, 0, 3, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 1, 1, 0, 0, 0, 0)
    };

    /// <summary>
    /// Six entries, as many as the count passed after the class table, one for each class.
    /// </summary>
    private static readonly int[] CharLengths = new int[] { 0, 1, 1, 2, 0, 0 };
}

/// <summary>
/// The state machine of EUC-KR: bytes 0xA1-0xFE start a two-byte character; 0x0E, 0x0F, 0x1B and
/// 0xFF are illegal.
/// </summary>
internal sealed class CodingModel : ValueMap
{
    /// <summary>
    /// Hands the base the byte-class table, four as the number of classes (the class table holds
    /// only 0 to 3), the state table and the character lengths; both tables get the same four
    /// BlockTransform settings.
    /// </summary>
    public CodingModel()
        : base(new BlockTransform(BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, ClassTable), 4,
            new BlockTransform(BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, StateTable), CharLengths, "EUC-KR")
    {
    }

    /// <summary>
    /// Each aejb call packs eight entries, so these 32 rows give a class, 0 to 3, to each of the
    /// 256 byte values in order from byte 0.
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
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 3, 3, 3),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 3, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 0)
    };

    /// <summary>
    /// Sixteen entries, four per state, one per class, read at state times four plus the byte's
    /// class; for example, state 0 with a class-2 byte reads entry 2, which is 3.
    /// </summary>
    private static readonly int[] StateTable = new int[]
    {
        BlockTransform.aejb(1, 0, 3, 1, 1, 1, 1, 1),
        BlockTransform.aejb(2, 2, 2, 2, 1, 1, 0, 0)
    };

    /// <summary>
    /// The character's byte length by the class of its first byte: class 1 gives one byte, class 2
    /// gives two, and classes 0 and 3 give 0.
    /// </summary>
    private static readonly int[] CharLengths = new int[] { 0, 1, 2, 0 };
}

/*
 * Supplies fixed tables to ValueMap: classTable and stateTable are each wrapped in a
 * BlockTransform built from the same four BlockTransform constants, and both are passed along with
 * the count 9, the nine-entry charLengthTable and a name string. The class declares nothing beyond
 * its constructor and these tables.
 */
using System;

internal sealed class CodeTableDefinition : ValueMap
{
    public CodeTableDefinition() : base(new BlockTransform(BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, CodeTableDefinition.classTable), 9, new BlockTransform(BlockTransform.aeik, BlockTransform.aein, BlockTransform.aeiq, BlockTransform.aeit, CodeTableDefinition.stateTable), CodeTableDefinition.charLengthTable, "AcroTeX.Math.BehaveLikePagesMaths")
    {
    }
    /// <summary>
    /// Thirty-two rows, each packed by BlockTransform.aejb from eight values, for 256 listed values
    /// in all; rows sixteen to thirty-one are uniformly 2.
    /// </summary>
    private static readonly int[] classTable = new int[]
    {
        BlockTransform.aejb(2, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 1, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 3, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 4, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 0, 0, 0, 0, 0, 0, 0),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 2, 2, 2, 2, 2)
    };
    /// <summary>
    /// Eight rows of eight values, packed the same way as classTable.
    /// </summary>
    private static readonly int[] stateTable = new int[]
    {
        BlockTransform.aejb(0, 3, 1, 0, 0, 0, 0, 0),
        BlockTransform.aejb(0, 1, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 2, 2, 2, 2, 2, 2),
        BlockTransform.aejb(2, 2, 2, 1, 1, 1, 4, 1),
        BlockTransform.aejb(1, 1, 1, 2, 1, 1, 1, 1),
        BlockTransform.aejb(5, 6, 1, 1, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 2, 1, 1, 1, 1),
        BlockTransform.aejb(1, 1, 1, 1, 1, 2, 1, 0)
    };
    /// <summary>
    /// All nine entries keep the default 0; the length matches the 9 passed to the base
    /// constructor.
    /// </summary>
    private static readonly int[] charLengthTable = new int[9];
}

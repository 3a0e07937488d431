/*
 * Lazily walks neighbouring groups, starting from this group when includeSelf is set and otherwise
 * from the next or previous group. It then keeps following GetNextGroup or GetPreviousGroup with
 * the same option until a step returns null.
 */
using System.Collections.Generic;

internal sealed partial class ElementGroup : ChainNode, IChildContainer, IQueryExecutor
{
    internal IEnumerable<ElementGroup> EnumerateNext(bool includeSelf, bool option)
    {
        ElementGroup group = includeSelf ? this : this.GetNextGroup(option);
        while (group != null)
        {
            yield return group;
            group = group.GetNextGroup(option);
        }
    }

    internal IEnumerable<ElementGroup> EnumeratePrevious(bool includeSelf, bool option)
    {
        ElementGroup group = includeSelf ? this : this.GetPreviousGroup(option);
        while (group != null)
        {
            yield return group;
            group = group.GetPreviousGroup(option);
        }
    }
}

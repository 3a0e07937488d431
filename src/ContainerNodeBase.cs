/*
 * Enumerates the nodes under a container lazily. Children are read from firstChild along
 * GetNextSibling, stopping at null or at the first sibling whose GetContainer is not this
 * container. GetDescendants does a depth-first, pre-order walk into nested ContainerNodeBase
 * children. EnumerateChildren with deep set also descends into a TextNodeCollector's inner
 * container.
 */
using System.Collections.Generic;

internal abstract partial class ContainerNodeBase : ChainNode2
{
    internal IEnumerable<ChainNode2> GetDescendants(bool includeSelf)
    {
        if (includeSelf)
        {
            yield return this;
        }
        foreach (ChainNode2 child in this.GetDirectChildren())
        {
            yield return child;
            if (child is ContainerNodeBase)
            {
                foreach (ChainNode2 descendant in (child as ContainerNodeBase).GetDescendants(false))
                {
                    yield return descendant;
                }
            }
        }
    }

    internal IEnumerable<ChainNode2> EnumerateChildren(bool deep)
    {
        ChainNode2 child = this.firstChild;
        // The container check stops the walk where the sibling chain runs on into nodes held by
        // another container.
        while (child != null && child.GetContainer() == this)
        {
            yield return child;
            if (deep)
            {
                if (child is ContainerNodeBase)
                {
                    foreach (ChainNode2 nested in ((ContainerNodeBase)child).EnumerateChildren(deep))
                    {
                        yield return nested;
                    }
                }
                // The two type checks are independent, so a child that is both kinds yields both
                // nested sets.
                if (child is TextNodeCollector)
                {
                    foreach (ChainNode2 nested in ((TextNodeCollector)child).GetInnerContainer().EnumerateChildren(deep))
                    {
                        yield return nested;
                    }
                }
            }
            child = child.GetNextSibling();
        }
    }

    internal IEnumerable<ChainNode2> GetDirectChildren()
    {
        ChainNode2 child = this.firstChild;
        while (child != null && child.GetContainer() == this)
        {
            yield return child;
            child = child.GetNextSibling();
        }
    }
}

/*
 * Lists a collector's content chain: optionally itself, then content and its descendants.
 */
using System.Collections.Generic;

internal sealed partial class TextNodeCollector : ContainerNodeBase
{
    internal IEnumerable<ChainNode2> GetContent(bool includeSelf)
    {
        if (includeSelf)
        {
            yield return this;
        }
        // Content is skipped when null or when this collector's owner is some other object.
        if (content != null && (GetOwner() == null || object.ReferenceEquals(GetOwner(), this)))
        {
            yield return content;
            foreach (ChainNode2 node in content.GetDescendants(false))
            {
                yield return node;
            }
        }
    }
}

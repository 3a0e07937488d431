using System.Collections.Generic;

internal sealed partial class ContentRunBuilder : ChainNode, IChildContainer
{
    /// <summary>
    /// Code-block wrappers are flattened by recursing into their content, and kinds not listed are
    /// dropped.
    /// </summary>
    internal IEnumerable<ContainerNode2> CloneContent(IEnumerable<ContainerNode2> items, bool replaceAllBreaks)
    {
        foreach (ContainerNode2 item in items)
        {
            ContainerNode2 copy;
            switch (item.GetKind())
            {
                case ElementKind2.FENCED_CODE_BLOCK:
                    foreach (ContainerNode2 inner in this.CloneContent(((ElementWrapper)item).GetContent(), replaceAllBreaks))
                    {
                        yield return inner;
                    }
                    continue;
                case ElementKind2.INDENTED_CODE_BLOCK:
                    foreach (ContainerNode2 inner in this.CloneContent(((Comment)item).GetContent(), replaceAllBreaks))
                    {
                        yield return inner;
                    }
                    continue;
                case ElementKind2.ATX_HEADER:
                    // An ATX_HEADER item becomes a single-space Area unless it is a page break and
                    // replaceAllBreaks is false. In that case it is cloned.
                    if (replaceAllBreaks || ((FrameElement)item).GetBreakKind() != BreakKind2.Page)
                    {
                        copy = new Area(this.GetDocument(), ' ');
                    }
                    else
                    {
                        copy = item.Clone(true);
                    }
                    break;
                case ElementKind2.BLOCK:
                case ElementKind2.LIST_BULLET:
                case ElementKind2.LIST_ORDERED:
                case ElementKind2.BLOCK_QUOTE:
                    copy = item.Clone(true);
                    break;
                default:
                    continue;
            }
            // The source formatting replaces the copy's, so a substituted Area also carries it.
            var sourceFormatting = item.GetFormatting();
            if (sourceFormatting != null)
            {
                var targetFormatting = copy.GetFormatting();
                targetFormatting.Clear();
                targetFormatting.SetValues(sourceFormatting.GetValues());
            }
            yield return copy;
        }
    }
}

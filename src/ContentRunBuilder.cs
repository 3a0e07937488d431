/*
 * Produces flat copies of inline content. Fields and comments are replaced, recursively, by copies
 * of their GetResult or aiot content. Breaks become a space Area unless they are page breaks and
 * replaceAllBreaks is false. Text ranges and shapes are deep-cloned, and every other kind is
 * dropped.
 */
using System.Collections.Generic;

internal sealed partial class ContentRunBuilder : ChainNode, IChildContainer
{
    internal IEnumerable<ContainerNode2> CloneContent(IEnumerable<ContainerNode2> items, bool replaceAllBreaks)
    {
        foreach (ContainerNode2 item in items)
        {
            ContainerNode2 copy;
            switch (item.GetKind())
            {
                case ElementKind2.Field:
                    foreach (ContainerNode2 inner in this.CloneContent(((ElementWrapper)item).GetResult(), replaceAllBreaks))
                    {
                        yield return inner;
                    }
                    // continue skips the formatting step below, since the recursive call has
                    // already handled the inner copies.
                    continue;
                case ElementKind2.Comment:
                    foreach (ContainerNode2 inner in this.CloneContent(((Comment)item).aiot(), replaceAllBreaks))
                    {
                        yield return inner;
                    }
                    continue;
                case ElementKind2.Break:
                    // Example: with replaceAllBreaks false, a page break is cloned while a line
                    // break becomes a single-space Area; with true, both become spaces.
                    if (replaceAllBreaks || ((FrameElement)item).GetBreakKind() != BreakKind2.PageBreak)
                    {
                        copy = new Area(this.squ(), ' ');
                    }
                    else
                    {
                        copy = item.Clone(true);
                    }
                    break;
                case ElementKind2.TextRange:
                case ElementKind2.Picture:
                case ElementKind2.CustomShape:
                case ElementKind2.ShapeGroup:
                    copy = item.Clone(true);
                    break;
                default:
                    continue;
            }
            // When the source has formatting, the copy's formatting is first reset through
            // __n369c87a471c32213af35e42d and then set from the imv of the source's formatting.
            var sourceFormatting = item.GetFormatting();
            if (sourceFormatting != null)
            {
                var targetFormatting = copy.GetFormatting();
                targetFormatting.__n369c87a471c32213af35e42d();
                targetFormatting.SetFormatting(sourceFormatting.GetFormatting().imv());
            }
            yield return copy;
        }
    }
}

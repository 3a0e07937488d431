using System;

/// <summary>
/// One line of a paragraph (a child of its ConnectorLayoutNode): the full width between the
/// paragraph's indents, cut into slots (FieldLayoutPass) where floating objects leave room beside
/// them, each slot holding the items laid out in it.
/// </summary>
internal sealed class ContainerNode3 : ContainerNodeBase
{
    public ContainerNode3(ContainerNodeBase paragraph) : base(paragraph)
    {
    }

    private ConnectorLayoutNode GetParagraph()
    {
        return (ConnectorLayoutNode)GetContainer();
    }

    /// <summary>
    /// True where the line, down to bottom (in the paragraph), fits in the height of the
    /// paragraph's area; always where blocks are not broken into pages, the height is not bounded
    /// or the content is only measured.
    /// </summary>
    private bool FitsVertically(ArrangeContext context, double bottom)
    {
        ContainerNodeBase area = GetParagraph().GetContainer();
        if (context.UnboundedHeight || context.CollapseWidth || !context.PaginateBlocks || area == null)
        {
            return true;
        }
        return GetParagraph().GetBounds().Top + bottom <= area.GetBounds().Height + 0.01d;
    }

    /// <summary>
    /// Places the line below the line before it (the first one below the paragraph's space
    /// before), makes its slots (one, or those the floating objects leave) and lays the content
    /// out in them from where the paragraph's chain left off. Continue: the paragraph goes on in a
    /// next line; LineEnd: its content is done; a page or column break passes up; DoesNotFit: no
    /// room is left for the line.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ConnectorLayoutNode paragraph = GetParagraph();
        ChainNode2 before = GetPrevious();
        double top = before == null ? paragraph.GetMargins().Top : before.GetBounds().GetBottom();
        SetBounds(new LayoutRect(0d, top, paragraph.GetBounds().Width, 0d));
        if (!FitsVertically(context, top) && !context.ForceFit)
        {
            return ArrangeResult.DoesNotFit;
        }

        BorderInfo format = paragraph.LayoutState();
        double left = Math.Min(format.LeftIndent.Value, format.LeftIndent.Value + format.FirstLineIndent.Value);
        double indent = (IsFirstFragment() ? format.LeftIndent.Value + format.FirstLineIndent.Value : format.LeftIndent.Value) - left;
        if (context.Regions != null && context.Regions.Count > 0)
        {
            // Slots only where the floating objects leave room; the indent still applies.
            SetBounds(new LayoutRect(indent, top, Math.Max(0d, paragraph.GetBounds().Width - indent), 0d));
            context.Regions.TryPlace(this, 0d);
            SetBounds(new LayoutRect(0d, top, paragraph.GetBounds().Width, 0d));
            foreach (ChainNode2 slot in GetDirectChildren())
            {
                LayoutRect bounds = slot.GetBounds();
                slot.SetBounds(new LayoutRect(bounds.Left + indent, 0d, bounds.Width, 0d));
            }
        }
        if (!HasChildren())
        {
            FieldLayoutPass slot = new FieldLayoutPass(this);
            slot.SetBounds(new LayoutRect(indent, 0d, Math.Max(0d, paragraph.GetBounds().Width - indent), 0d));
            Append(slot);
        }

        ArrangeResult result = ArrangeResult.Continue;
        bool placed = false;
        foreach (ChainNode2 node in GetDirectChildren())
        {
            FieldLayoutPass slot = (FieldLayoutPass)node;
            result = ArrangeSlot(slot, context);
            if (result == ArrangeResult.Overflow)
            {
                // Nothing fitted in this slot: the content goes on in the next one.
                slot.ClearChildren();
                continue;
            }
            placed = true;
            if (result != ArrangeResult.Continue)
            {
                break;
            }
        }
        if (result == ArrangeResult.Overflow)
        {
            if (placed)
            {
                return ArrangeResult.Continue;
            }
            // Not a single item fits in the width: the first slot takes what it can, broken
            // anywhere, so that layout goes on.
            FieldLayoutPass first = (FieldLayoutPass)FirstChild();
            ArrangeContext slotContext = context.Clone();
            slotContext.UnlimitedWidth = true;
            slotContext.StopAtFirstBreak = true;
            result = first.Arrange(slotContext);
            if (first.HasChildren())
            {
                result = first.FinishParagraph(context);
            }
        }
        return result;
    }

    /// <summary>
    /// Lays the content out in the slot. Where it runs past the slot's end, the line is broken
    /// after the last white space in it (in a word too long for the slot, before the item that did
    /// not fit): the slot is laid out again up to there, and the next line starts there.
    /// Overflow: not even one item fits.
    /// </summary>
    private static ArrangeResult ArrangeSlot(FieldLayoutPass slot, ArrangeContext context)
    {
        ArrangeResult result = slot.Arrange(context.Clone());
        if (result != ArrangeResult.Overflow || !slot.HasChildren())
        {
            return result;
        }
        ChainNode2 last = slot.LastChild();
        ChainNode2 breakAt = last;
        for (ChainNode2 node = last.GetPrevious(); node != null; node = node.GetPrevious())
        {
            IListItem item = node as IListItem;
            if (item != null && item.IsBreakable())
            {
                breakAt = node.GetNext();
                break;
            }
        }
        if (breakAt == slot.FirstChild())
        {
            return ArrangeResult.Overflow;
        }
        StopPosition stop = new StopPosition();
        stop.Node = breakAt.Source();
        stop.CharIndex = breakAt is IndexedRun ? ((IndexedRun)breakAt).GetIndex() : 0;
        slot.ClearChildren();
        ArrangeContext again = context.Clone();
        again.StopAt = stop;
        return slot.Arrange(again);
    }

    /// <summary>
    /// Ends the line: measures each slot's height, stacks the line below the one before and checks
    /// that it fits in the area; then places the objects anchored in it. DoesNotFit where the line
    /// reaches below the area (or dropped is set); Changed where an anchored object was placed anew
    /// so that the page has to be laid out again.
    /// </summary>
    public ArrangeResult Finish(ArrangeContext context, bool dropped)
    {
        if (dropped)
        {
            return ArrangeResult.DoesNotFit;
        }
        double height = 0d;
        foreach (ChainNode2 node in GetDirectChildren())
        {
            FieldLayoutPass slot = (FieldLayoutPass)node;
            double gap = slot.HasChildren() ? slot.MeasureContentHeight() : 0d;
            LayoutRect bounds = slot.GetBounds();
            slot.SetBounds(new LayoutRect(bounds.Left, 0d, bounds.Width, bounds.Height));
            height = Math.Max(height, bounds.Height + gap);
        }
        BorderInfo format = GetParagraph().LayoutState();
        if (format.LineSpacingRule.GetValueOrDefault(Alignment.Auto) == Alignment.AtLeast)
        {
            height = Math.Max(height, format.LineSpacing.GetValueOrDefault());
        }
        LayoutRect line = GetBounds();
        double width = line.Width;
        foreach (ChainNode2 node in GetDirectChildren())
        {
            // A line without a width limit grows with its content.
            width = Math.Max(width, node.GetBounds().GetRight());
        }
        SetBounds(new LayoutRect(line.Left, line.Top, context.UnlimitedWidth ? width : line.Width, height));
        if (!FitsVertically(context, line.Top + height))
        {
            // The paragraph keeps a line that does not fit only where it must (its first line at
            // the top of an area).
            return ArrangeResult.DoesNotFit;
        }

        ArrangeResult result = ArrangeResult.Continue;
        foreach (ChainNode2 node in GetDirectChildren())
        {
            foreach (ChainNode2 item in ((ContainerNodeBase)node).GetDirectChildren())
            {
                if (item is AnchoredPopup && item.Arrange(context) == ArrangeResult.Changed)
                {
                    result = ArrangeResult.Changed;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Draws the slots, moved to the line's place.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        base.Paint(canvas, args, matrix);
    }
}

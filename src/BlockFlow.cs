/// <summary>
/// Lays the blocks of a flow (paragraphs and tables of a section, a cell, a header or a text box)
/// out in an area, one below the other, from where the flow's chain left off, until the flow ends
/// or the area is full.
/// </summary>
internal static class BlockFlow
{
    /// <summary>
    /// Continue: every block of the flow is placed. PageFull: the area is full (the flow goes on in
    /// the next area). PageBreak and ColumnBreak: a break ended the area. Changed: a floating
    /// object moved, so the page has to be laid out again.
    /// </summary>
    internal static ArrangeResult Arrange(ContainerNodeBase area, NodeCollection blocks, ArrangeContext context)
    {
        ChainNode2 last = area.LastAppended();
        TreeNode next;
        if (last != null && last.Source() != null && last.Source().ajnm() == blocks)
        {
            next = last.IsContinued ? last.Source() : last.Source().sqv();
        }
        else
        {
            next = blocks.GetFirst();
        }
        // The first block of a text column is placed even where it does not fit, so that layout
        // goes on; in a cell only where the row is forced in (the first row on the page).
        bool force = context.ForceFit || area is Group && area.GetContainer() is GroupView;
        while (next != null)
        {
            context.ForceFit = force && !area.HasChildren();
            ChainNode2 view = next.CreateView(area, context);
            area.Append(view);
            ArrangeResult result = view.Arrange(context);
            switch (result)
            {
                case ArrangeResult.BreakBefore:
                    // The block took itself out: it starts the next area, unless this one is
                    // still empty.
                    context.BreakApplied = true;
                    if (area.HasChildren())
                    {
                        return ArrangeResult.PageBreak;
                    }
                    continue;
                case ArrangeResult.DoesNotFit:
                    view.Remove();
                    return ArrangeResult.PageFull;
                case ArrangeResult.PageFull:
                case ArrangeResult.Overflow:
                    return ArrangeResult.PageFull;
                case ArrangeResult.PageBreak:
                case ArrangeResult.ColumnBreak:
                case ArrangeResult.Changed:
                case ArrangeResult.Aborted:
                    return result;
            }
            context.BreakApplied = false;
            if (view.IsContinued)
            {
                return ArrangeResult.PageFull;
            }
            next = next.sqv();
        }
        return ArrangeResult.Continue;
    }
}

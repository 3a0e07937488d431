using System;

/// <summary>
/// A section's part of a page: as large as the page, with the section's margins, holding one
/// Group for each of the section's text columns, side by side in the text area. Its content flows
/// from the section's part on the page before.
/// </summary>
internal sealed class GroupView : ContainerNodeBase
{
    private readonly NodeGroup section;
    private LayoutRect body;
    private Group first;

    public GroupView(ContainerNodeBase page, NodeGroup section) : base(page)
    {
        this.section = section;
    }

    public override TreeNode Source()
    {
        return section;
    }

    /// <summary>
    /// The section's page margins.
    /// </summary>
    public override Padding GetMargins()
    {
        PageMargins margins = section.GetStyleSheet().ambx();
        return new Padding(margins.Left, margins.Top, margins.GetRight(), margins.GetBottom());
    }

    /// <summary>
    /// The text area between the margins (less what the header and footer take): its first
    /// column, or this view where no column was laid out yet.
    /// </summary>
    public ChainNode2 GetBody()
    {
        return (ChainNode2)first ?? this;
    }

    /// <summary>
    /// Sets the text area the page leaves for the section (page coordinates).
    /// </summary>
    public void SetBodyArea(LayoutRect area)
    {
        body = area;
    }

    /// <summary>
    /// Lays the section's blocks out column by column. Continue: the section ends on this page.
    /// PageFull: it goes on on the next page. Changed and Aborted pass up.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        DocumentMetadata setup = section.GetStyleSheet();
        SetBounds(new LayoutRect(0d, 0d, setup.GetPageWidth(), setup.GetPageHeight()));
        TableGrid columns = setup.GetColumns();
        int count = columns == null || columns.Count == 0 ? 1 : columns.Count;
        double spacing = 0d;
        for (int i = 0; i < count - 1; i++)
        {
            spacing += columns[i].GetSpacing();
        }
        bool equal = columns == null || columns.Count == 0 || columns.GetAutoWidth();
        double x = body.Left;
        context.SectionView = this;
        for (int i = 0; i < count; i++)
        {
            double width = equal ? Math.Max(0d, (body.Width - spacing) / count) : columns[i].Width;
            Group column = new Group(this, section.GetChildren());
            column.SetBounds(new LayoutRect(x, body.Top, width, body.Height));
            Append(column);
            if (first == null)
            {
                first = column;
            }
            ArrangeResult result = column.Arrange(context);
            if (result == ArrangeResult.Continue || result == ArrangeResult.Changed || result == ArrangeResult.Aborted)
            {
                return result;
            }
            if (result == ArrangeResult.PageBreak)
            {
                return ArrangeResult.PageFull;
            }
            if (count > 1 && i < count - 1)
            {
                x += width + columns[i].GetSpacing();
            }
        }
        return ArrangeResult.PageFull;
    }
}

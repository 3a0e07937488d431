using System;
using System.Collections.Generic;

/// <summary>How a section starts: on the same page, or in a new column or page.</summary>
internal enum SectionBreak
{
    Continuous,
    NewColumn,
    NewPage,
    EvenPage,
    OddPage,
}

/// <summary>The orientation of a section's pages.</summary>
internal enum PageVerticalAlign
{
    Portrait,
    Landscape,
}

/// <summary>The paper a page size stands for (Custom where it matches none).</summary>
internal enum PaperFormat
{
    Custom,
    Letter,
    Legal,
    Executive,
    Tabloid,
    A3,
    A4,
    A5,
    B5,
}

/// <summary>
/// The margins of a section's pages (points): the distances from the edges to the text, of the
/// header and footer from the edges, and the gutter.
/// </summary>
internal sealed class PageMargins
{
    private double right;
    private double bottom;
    private double headerDistance;
    private double footerDistance;
    private double gutter;

    public double Left { get; set; }

    public double Top { get; set; }

    public PageMargins(double left, double top, double right, double bottom, double headerDistance, double footerDistance)
    {
        Left = left;
        Top = top;
        this.right = right;
        this.bottom = bottom;
        this.headerDistance = headerDistance;
        this.footerDistance = footerDistance;
    }

    public double GetRight() { return right; }
    public void SetRight(double value) { right = value; }
    public double GetBottom() { return bottom; }
    public void SetBottom(double value) { bottom = value; }
    public double GetHeaderDistance() { return headerDistance; }
    public void SetHeaderDistance(double value) { headerDistance = value; }
    public double GetFooterDistance() { return footerDistance; }
    public void SetFooterDistance(double value) { footerDistance = value; }
    public double GetGutter() { return gutter; }
    public void SetGutter(double value) { gutter = value; }

    public PageMargins Clone()
    {
        PageMargins copy = new PageMargins(Left, Top, right, bottom, headerDistance, footerDistance);
        copy.gutter = gutter;
        return copy;
    }

    private static readonly Dictionary<PaperFormat, PageMargins> presets = new Dictionary<PaperFormat, PageMargins>
    {
        { PaperFormat.Letter, new PageMargins(72d, 72d, 72d, 72d, 36d, 36d) },
        { PaperFormat.Legal, new PageMargins(72d, 72d, 72d, 72d, 36d, 36d) },
        { PaperFormat.Executive, new PageMargins(72d, 72d, 72d, 72d, 36d, 36d) },
        { PaperFormat.Tabloid, new PageMargins(72d, 72d, 72d, 72d, 36d, 36d) },
        { PaperFormat.A3, new PageMargins(70.9d, 56.7d, 42.55d, 56.7d, 35.4d, 35.4d) },
        { PaperFormat.A4, new PageMargins(70.9d, 56.7d, 42.55d, 56.7d, 35.4d, 35.4d) },
        { PaperFormat.A5, new PageMargins(56.7d, 56.7d, 56.7d, 56.7d, 35.4d, 35.4d) },
        { PaperFormat.B5, new PageMargins(56.7d, 56.7d, 56.7d, 56.7d, 35.4d, 35.4d) },
    };

    /// <summary>
    /// The usual margins of a paper (shared: copy before changing), turned for landscape; null
    /// for a custom size.
    /// </summary>
    public static PageMargins Find(PaperFormat paper, PageVerticalAlign orientation)
    {
        PageMargins preset;
        if (!presets.TryGetValue(paper, out preset))
            return null;
        if (orientation == PageVerticalAlign.Portrait)
            return preset;
        PageMargins turned = new PageMargins(preset.Top, preset.right, preset.bottom, preset.Left, preset.headerDistance, preset.footerDistance);
        return turned;
    }

    /// <summary>The paper of a page size (either way round), to within half a point.</summary>
    public static PaperFormat FindPaper(double width, double height)
    {
        double shortSide = Math.Min(width, height), longSide = Math.Max(width, height);
        double[][] sizes =
        {
            new[] { 612d, 792d }, new[] { 612d, 1008d }, new[] { 522d, 756d }, new[] { 792d, 1224d },
            new[] { 841.9d, 1190.55d }, new[] { 595.3d, 841.9d }, new[] { 419.55d, 595.3d }, new[] { 498.9d, 708.65d },
        };
        PaperFormat[] papers = { PaperFormat.Letter, PaperFormat.Legal, PaperFormat.Executive, PaperFormat.Tabloid, PaperFormat.A3, PaperFormat.A4, PaperFormat.A5, PaperFormat.B5 };
        for (int i = 0; i < sizes.Length; i++)
        {
            if (Math.Abs(sizes[i][0] - shortSide) <= 0.5d && Math.Abs(sizes[i][1] - longSide) <= 0.5d)
                return papers[i];
        }
        return PaperFormat.Custom;
    }
}

/// <summary>One text column of a section: its width and the space after it (points).</summary>
internal sealed class GridColumn
{
    private double spacing;

    public double Width { get; set; }

    public double GetSpacing() { return spacing; }

    public void SetSpacing(double value) { spacing = value; }
}

/// <summary>
/// The text columns of a section; with automatic width they share the text width equally.
/// </summary>
internal sealed class TableGrid : List<GridColumn>
{
    private bool autoWidth = true;

    /// <summary>count columns, half an inch apart.</summary>
    public TableGrid(int count)
    {
        for (int i = 0; i < Math.Max(1, count); i++)
            Add(new GridColumn { Width = 0d });
        foreach (GridColumn column in this)
            column.SetSpacing(36d);
    }

    public bool GetAutoWidth() { return autoWidth; }

    public void SetAutoWidth(bool value) { autoWidth = value; }
}

/// <summary>
/// The bottom of a section's text area (its bottom margin), which a laid-out page moves where its
/// content reaches lower.
/// </summary>
internal sealed class Cursor
{
    private readonly PageMargins margins;

    public Cursor(PageMargins margins)
    {
        this.margins = margins;
    }

    public double Offset()
    {
        return margins.GetBottom();
    }

    public void Offset(double value)
    {
        margins.SetBottom(Math.Max(0d, value));
    }
}

/// <summary>
/// What laying out a node (ChainNode2.Arrange) came to, telling its container how to go on.
/// </summary>
internal enum ArrangeResult
{
    /// <summary>Placed; layout goes on with the next element (or the next line).</summary>
    Continue = 0,
    /// <summary>The line is complete: ended by a break or by the paragraph's end.</summary>
    LineEnd = 1,
    /// <summary>The item does not fit in the width left on the line.</summary>
    Overflow = 2,
    /// <summary>Placed as far as it fits; the rest goes on the next page (or column).</summary>
    PageFull = 3,
    /// <summary>Nothing of it fits here; it moves to the next page as a whole.</summary>
    DoesNotFit = 4,
    /// <summary>The paragraph asks for a page break before it and took itself out.</summary>
    BreakBefore = 5,
    /// <summary>A column break ends the line.</summary>
    ColumnBreak = 6,
    /// <summary>A page break ends the line.</summary>
    PageBreak = 7,
    /// <summary>A floating object was placed or moved: the page must be laid out again.</summary>
    Changed = 8,
    /// <summary>Left out in this pass.</summary>
    Skipped = 9,
    /// <summary>Layout was stopped.</summary>
    Aborted = 10,
}

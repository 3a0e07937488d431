/// <summary>
/// The values of a paragraph format (CharacterFormat2): each is null where the format does not
/// set it. Resolving the format (CharacterFormat2.Clone) fills all of them with the values in
/// effect. Lengths are in points.
/// </summary>
internal sealed class BorderInfo : StateNode
{
    internal Alignment3? Alignment;
    internal double? LeftIndent;
    internal double? RightIndent;
    /// <summary>Indent of the first line (negative: hanging).</summary>
    internal double? FirstLineIndent;
    internal double? SpaceBefore;
    internal double? SpaceAfter;
    /// <summary>Space above and below chosen by the application instead of SpaceBefore/After.</summary>
    internal bool? AutoSpacingBefore;
    internal bool? AutoSpacingAfter;
    /// <summary>Line spacing: points (Exact, AtLeast) or a multiple of a line (Auto).</summary>
    internal double? LineSpacing;
    internal global::Alignment? LineSpacingRule;
    /// <summary>No space between paragraphs of the same style.</summary>
    internal bool? ContextualSpacing;
    internal bool? KeepLinesTogether;
    internal bool? KeepWithNext;
    internal bool? PageBreakBefore;
    internal bool? WidowControl;
    internal Color2? Shading;
    /// <summary>Outline (heading) level; null for body text.</summary>
    internal MarkerShape? OutlineLevel;
    /// <summary>The layout draws the paragraph's end mark (off where a line break ends the text).</summary>
    internal bool? ShowMarker;

    /// <summary>
    /// A private copy with the same values.
    /// </summary>
    internal BorderInfo zkj()
    {
        return (BorderInfo)CopyState();
    }
}

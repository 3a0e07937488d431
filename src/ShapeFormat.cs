/*
 * Groups the paragraph and shape settings used for layout: indents, spacing, size, rotation,
 * alignment, reading direction and a set of flags. The parameterless constructor sets defaults,
 * and the four-argument constructor builds on it. Three copy methods each transfer a different
 * subset of fields, so choosing the wrong one silently keeps some old values. Clone duplicates
 * every field, and the file also declares StreamFormatException as an IOException subclass.
 */
using System;
using System.Drawing;
internal sealed class ShapeFormat : ShapeBase
{
    internal int leftIndent;
    internal int rightIndent;
    internal int firstLineIndent;
    /// <summary>
    /// The parameterless constructor sets this to 12, and the four-argument constructor replaces it
    /// with size.
    /// </summary>
    internal float FontSize;
    internal int spaceBefore;
    internal RtfConverter.Anchor Alignment;
    internal RtfConverter.Anchor verticalAlignment;
    internal RtfConverter.Anchor justification;
    internal ShapeFormat.ReadingDirection Direction;
    /// <summary>
    /// The four-argument constructor and CopyLayout set this field, while the parameterless
    /// constructor and CopyFrom leave it untouched.
    /// </summary>
    internal RtfConverter.Anchor originalAlignment;
    internal int spaceAfter;
    internal int lineSpacing;
    internal float rotation;
    internal int Width;
    internal int Height;
    internal int margin;
    internal bool IsBold;
    internal bool IsItalic;
    internal bool IsUnderlined;
    internal bool IsWrapped;
    internal bool IsLocked;
    internal bool IsHidden;
    internal bool IsVisible;
    internal bool IsFlipped;
    internal bool IsRotated;
    internal FontFamilyKind FontCharset;
    internal LoadStatus LineStyle;
    internal bool IsShadowed;
    internal AnchorKind Anchor;
    internal enum ReadingDirection
    {
        LeftToRight = 0,
        rtl,
    }
    /// <summary>
    /// verticalAlignment and originalAlignment are not assigned here, so they keep their type's
    /// default value.
    /// </summary>
    public ShapeFormat()
    {
        this.leftIndent = 0;
        this.rightIndent = 0;
        this.firstLineIndent = 0;
        this.FontSize = 12f;
        this.spaceBefore = 0;
        this.Alignment = RtfConverter.Anchor.Left;
        this.justification = RtfConverter.Anchor.Undefined;
        this.Direction = ShapeFormat.ReadingDirection.LeftToRight;
        this.spaceAfter = 0;
        this.lineSpacing = 0;
        this.rotation = 0f;
        this.Width = 0;
        this.Height = 0;
        this.margin = 0;
        this.IsBold = false;
        this.IsItalic = false;
        this.IsUnderlined = false;
        this.IsRotated = false;
        this.IsWrapped = false;
        this.IsLocked = false;
        this.IsHidden = false;
        this.IsVisible = false;
        this.IsFlipped = false;
        this.FontCharset = FontFamilyKind.Modern;
        this.LineStyle = LoadStatus.next;
        this.IsShadowed = false;
        this.Anchor = AnchorKind.Left;
    }
    /// <summary>
    /// The parameterless constructor runs first to set every default. Then both Alignment and
    /// originalAlignment receive align, so originalAlignment keeps the starting value even after
    /// Alignment changes.
    /// </summary>
    public ShapeFormat(string name, float size, Color color, RtfConverter.Anchor align) : this()
    {
        this.FontSize = size;
        this.originalAlignment = align;
        this.Alignment = align;
    }
    /// <summary>
    /// Copies everything except verticalAlignment, originalAlignment, FontCharset, LineStyle and
    /// IsShadowed, and those fields keep this instance's values.
    /// </summary>
    internal void CopyFrom(ShapeFormat value)
    {
        this.leftIndent = value.leftIndent;
        this.rightIndent = value.rightIndent;
        this.firstLineIndent = value.firstLineIndent;
        this.FontSize = value.FontSize;
        this.spaceBefore = value.spaceBefore;
        this.Alignment = value.Alignment;
        this.justification = value.justification;
        this.Direction = value.Direction;
        this.spaceAfter = value.spaceAfter;
        this.lineSpacing = value.lineSpacing;
        this.rotation = value.rotation;
        this.Width = value.Width;
        this.Height = value.Height;
        this.margin = value.margin;
        this.IsBold = value.IsBold;
        this.IsItalic = value.IsItalic;
        this.IsUnderlined = value.IsUnderlined;
        this.IsRotated = value.IsRotated;
        this.IsWrapped = value.IsWrapped;
        this.IsLocked = value.IsLocked;
        this.IsHidden = value.IsHidden;
        this.IsVisible = value.IsVisible;
        this.IsFlipped = value.IsFlipped;
        this.Anchor = value.Anchor;
    }
    /// <summary>
    /// Copies only the alignment, the reading direction and the flags from IsBold to IsRotated.
    /// Indents, spacing, size and rotation are left unchanged.
    /// </summary>
    internal void CopyAppearance(ShapeFormat value)
    {
        this.Alignment = value.Alignment;
        this.Direction = value.Direction;
        this.IsBold = value.IsBold;
        this.IsItalic = value.IsItalic;
        this.IsUnderlined = value.IsUnderlined;
        this.IsWrapped = value.IsWrapped;
        this.IsLocked = value.IsLocked;
        this.IsHidden = value.IsHidden;
        this.IsVisible = value.IsVisible;
        this.IsFlipped = value.IsFlipped;
        this.IsRotated = value.IsRotated;
    }
    /// <summary>
    /// Similar to CopyFrom, but it also copies originalAlignment and forces Direction to
    /// LeftToRight instead of copying it. It leaves justification, Anchor, verticalAlignment,
    /// FontCharset, LineStyle and IsShadowed as they were.
    /// </summary>
    internal void CopyLayout(ShapeFormat value)
    {
        this.leftIndent = value.leftIndent;
        this.rightIndent = value.rightIndent;
        this.firstLineIndent = value.firstLineIndent;
        this.FontSize = value.FontSize;
        this.spaceBefore = value.spaceBefore;
        this.Alignment = value.Alignment;
        this.originalAlignment = value.originalAlignment;
        this.Direction = ShapeFormat.ReadingDirection.LeftToRight;
        this.spaceAfter = value.spaceAfter;
        this.lineSpacing = value.lineSpacing;
        this.rotation = value.rotation;
        this.Width = value.Width;
        this.Height = value.Height;
        this.margin = value.margin;
        this.IsBold = value.IsBold;
        this.IsItalic = value.IsItalic;
        this.IsUnderlined = value.IsUnderlined;
        this.IsRotated = value.IsRotated;
        this.IsWrapped = value.IsWrapped;
        this.IsLocked = value.IsLocked;
        this.IsHidden = value.IsHidden;
        this.IsVisible = value.IsVisible;
        this.IsFlipped = value.IsFlipped;
    }
    public object Clone()
    {
        // MemberwiseClone copies every field, including the ones the copy methods skip, and the
        // result must be cast back to ShapeFormat.
        object result = base.MemberwiseClone();
        return result;
    }
}
/// <summary>
/// Each constructor passes its message and inner exception straight to IOException.
/// </summary>
internal sealed class StreamFormatException : System.IO.IOException
{
    public StreamFormatException()
    {
    }
    public StreamFormatException(string message) : base(message)
    {
    }
    public StreamFormatException(string message, System.Exception inner) : base(message, inner)
    {
    }
}

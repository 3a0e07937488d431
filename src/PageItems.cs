using System;
using System.Drawing;

/// <summary>
/// A glyph that the content shows: its character, its advance and the matrix from text space
/// (without the font size) to device space.
/// </summary>
internal sealed class ColorSpace
{
    private readonly ExportTarget state;
    private readonly AffineMatrix matrix;
    private readonly int codePoint;
    private readonly float advance;
    private readonly int textIndex;

    public ColorSpace(ExportTarget state, AffineMatrix matrix, int codePoint, float advance, int textIndex)
    {
        this.state = state;
        this.matrix = matrix;
        this.codePoint = codePoint;
        this.advance = advance;
        this.textIndex = textIndex;
    }

    public ExportTarget GetState() { return state; }

    public AffineMatrix GetMatrix() { return matrix; }

    public int GetCodePoint() { return codePoint; }

    /// <summary>The advance of the glyph in text space units of one font size (the PDF width / 1000).</summary>
    public float GetAdvance() { return advance; }

    /// <summary>The number of the text object (BT … ET) on the page that shows the glyph.</summary>
    public int GetTextIndex() { return textIndex; }

    /// <summary>The glyph's baseline from its origin to its advance, in device space.</summary>
    public VectorPair GetBaseline()
    {
        return GetOffsetLine(0f);
    }

    /// <summary>The line at the font's ascent above the baseline, in device space.</summary>
    public VectorPair GetTopLine()
    {
        return GetOffsetLine(state.Font == null ? 0f : (float)state.Font.GetProgram().Ascent());
    }

    /// <summary>The line at the font's descent under the baseline, in device space.</summary>
    public VectorPair GetOffsetLine()
    {
        return GetOffsetLine(state.Font == null ? 0f : -(float)Math.Abs(state.Font.GetProgram().Descent()));
    }

    /// <summary>
    /// The line parallel to the baseline at offset font sizes above it (below where negative),
    /// over the glyph's advance, in device space.
    /// </summary>
    public VectorPair GetOffsetLine(float offset)
    {
        float width = advance;
        if (width == 0f && state.Font != null)
        {
            float glyphWidth = state.Font.GetProgram().GetCharacterWidth(codePoint) / 1000f;
            width = glyphWidth != 0f ? glyphWidth : state.Font.GetDefaultWidth() / 1000f;
        }
        float y = state.Rise + offset * state.FontSize;
        PointF start = matrix.Transform(0f, y);
        PointF end = matrix.Transform(width * state.FontSize, y);
        return new VectorPair(new HomogeneousVector(start.X, start.Y, 1f), new HomogeneousVector(end.X, end.Y, 1f));
    }
}

/// <summary>
/// A path operator of the content, with its operands in user space.
/// </summary>
internal sealed class PathCommand
{
    public enum PathOp
    {
        Move,
        Line,
        Curve,
        CurveFromCurrent,
        CurveToEnd,
        Rectangle,
        Close,
        Stroke,
        CloseStroke,
        FillWinding,
        FillAlternate,
        FillStroke,
        FillStrokeAlternate,
        CloseFillStroke,
        CloseFillStrokeAlternate,
        ClipWinding,
        ClipAlternate,
        /// <summary>Ends the path without painting it.</summary>
        EndPath,
    }

    private readonly ExportTarget state;
    private readonly PathOp op;
    private readonly float[] operands;

    public PathCommand(ExportTarget state, PathOp op, float[] operands)
    {
        this.state = state;
        this.op = op;
        this.operands = operands;
    }

    public ExportTarget GetState() { return state; }

    public PathOp GetOperator() { return op; }

    public float[] GetOperands() { return operands; }
}

/// <summary>
/// An image that the content draws into the unit square of the current transform.
/// </summary>
internal sealed class ImageCommand
{
    private readonly ImageDecoder decoder;
    private readonly ExportTarget state;

    public ImageCommand(ImageDecoder decoder, ExportTarget state)
    {
        this.decoder = decoder;
        this.state = state;
    }

    public ImageDecoder ahuj() { return decoder; }

    public ExportTarget GetTarget() { return state; }

    /// <summary>The image's size in samples.</summary>
    public SizeF GetImageSize() { return new SizeF(decoder.Width, decoder.Height); }
}

/// <summary>
/// A shading that the content paints over the current clip (the sh operator).
/// </summary>
internal sealed class Bitmap2
{
    private readonly ExportTarget state;
    private readonly PatternInfo shading;

    public Bitmap2(ExportTarget state, PatternInfo shading)
    {
        this.state = state;
        this.shading = shading;
    }

    public ExportTarget hbj() { return state; }

    public PatternInfo ahjx() { return shading; }
}

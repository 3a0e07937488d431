/*
 * Interprets PDF page content operator by operator, passing paths, glyphs, images and shadings to
 * an IItemSink together with the graphics state they are drawn in. Run gathers operands until an
 * operator arrives and hands it to Execute, except BI, which InlineImage reads. The graphics
 * state, the q/Q stack, the text and line matrices, the path being built and any pending clip are
 * fields shared across operators, so results depend on operator order. Form XObjects re-enter Run
 * with their own resources, nested up to MaxFormDepth. LayerFactory joins a page's content streams
 * into one ContentStream.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Interprets a page's content stream: keeps the graphics state and hands each path operator,
/// glyph, image and shading on to an IItemSink, together with the state it is drawn in.
/// </summary>
internal sealed class LayerPainter
{
    /// <summary>
    /// Limit on nested form XObjects; a form reached at this depth draws nothing, which also ends a
    /// form that draws itself.
    /// </summary>
    private const int MaxFormDepth = 16;

    private readonly IItemSink sink;
    private readonly DocumentModel document;
    private readonly RenderOptions options;
    /// <summary>
    /// States pushed by q and by form XObjects; Q pops only when the stack is not empty, so an
    /// unmatched Q leaves the state as it is.
    /// </summary>
    private readonly Stack<ExportTarget> saved = new Stack<ExportTarget>();
    /// <summary>
    /// One FontBase per font dictionary, so each dictionary is turned into a font only once;
    /// BeginPage does not clear this cache.
    /// </summary>
    private readonly Dictionary<Host, FontBase> fonts = new Dictionary<Host, FontBase>();
    /// <summary>
    /// Segments since the last m or the last painting operator, kept so that a clip can send the
    /// path again.
    /// </summary>
    private readonly List<PathCommand> pathCommands = new List<PathCommand>();
    private ExportTarget state = new ExportTarget();
    /// <summary>
    /// The transform in force when Render started; shading patterns are combined with this one, not
    /// with the current transform.
    /// </summary>
    private AffineMatrix pageTransform = new AffineMatrix();
    private AffineMatrix textMatrix = new AffineMatrix();
    private AffineMatrix lineMatrix = new AffineMatrix();
    /// <summary>
    /// Clip rule set by W or W*, applied and cleared at the next painting operator.
    /// </summary>
    private PathCommand.PathOp? pendingClip;
    /// <summary>
    /// Counts BT operators since BeginPage; each glyph is passed with the number of the text object
    /// it belongs to.
    /// </summary>
    private int textIndex;
    private int formDepth;

    public LayerPainter(IItemSink sink, DocumentModel document, RenderOptions options)
    {
        this.sink = sink;
        this.document = document;
        // Null options fall back to default RenderOptions, so the later IncludeGraphics calls need
        // no null check.
        this.options = options ?? new RenderOptions();
    }

    /// <summary>Starts a page: no state is saved and no text object is counted yet.</summary>
    public void BeginPage()
    {
        // Only page-scoped data is reset here; the current state and the font cache stay, and
        // Prepare replaces the state.
        saved.Clear();
        pathCommands.Clear();
        pendingClip = null;
        textIndex = 0;
    }

    /// <summary>Sets up the page's initial graphics state.</summary>
    public void Prepare()
    {
        // Replaces the object rather than resetting it, so a state a caller got earlier from
        // GetTarget keeps its values.
        state = new ExportTarget();
    }

    /// <summary>The current graphics state.</summary>
    public ExportTarget GetTarget()
    {
        // The live object: operators that set fields change it, while Q, Prepare and the end of a
        // form put another object in its place.
        return state;
    }

    /// <summary>Interprets the content with its resources, from the current graphics state.</summary>
    public void Render(ContentStream content, Host resources)
    {
        // Captured before running so that pattern matrices are combined with the transform the
        // page started from, even inside a cm or a form.
        pageTransform = state.Transform;
        Run(PageSource.ajwn(content), resources);
    }

    private void Run(byte[] data, Host resources)
    {
        // Objects come one at a time until the reader returns null; operands pile up until an
        // operator arrives, and the list is cleared after every operator, whether it ran or
        // failed.
        ObjectReader reader = new ObjectReader(new BitReader(data));
        List<ColorImage> operands = new List<ColorImage>();
        ColorImage item;
        while ((item = reader.aiid()) != null)
        {
            if (item.abeh() != ColorImage.OperatorKind)
            {
                operands.Add(item);
                continue;
            }
            string op = item.ToString();
            // BI is followed by raw image data rather than objects, so InlineImage reads it
            // through the reader directly.
            if (op == "BI")
            {
                InlineImage(reader, resources);
            }
            else
            {
                try
                {
                    Execute(op, operands, resources);
                }
                catch (Exception e) when (e is InvalidCastException || e is ArgumentException || e is NullReferenceException || e is IndexOutOfRangeException)
                {
                    // An operator whose operands are missing or of the wrong kind is skipped, as
                    // viewers do.
                }
            }
            operands.Clear();
        }
    }

    private static float Number(List<ColorImage> operands, int index)
    {
        // A non-number operand throws InvalidCastException and a short list throws
        // ArgumentOutOfRangeException, an ArgumentException; Run catches both and skips the
        // operator.
        return ((PdfNumber)operands[index]).FloatValue();
    }

    private static float[] Numbers(List<ColorImage> operands)
    {
        float[] values = new float[operands.Count];
        // Unlike Number, a non-number here becomes 0 instead of throwing, so operators such as cm
        // still run with partly bad operands.
        for (int i = 0; i < values.Length; i++) values[i] = operands[i] is PdfNumber ? ((PdfNumber)operands[i]).FloatValue() : 0f;
        return values;
    }

    private static AffineMatrix ToMatrix(float[] v)
    {
        // Takes a b c d e f in PDF order; fewer than six values throw IndexOutOfRangeException,
        // which Run catches.
        return new AffineMatrix(v[0], v[1], v[2], v[3], v[4], v[5]);
    }

    private void Execute(string op, List<ColorImage> operands, Host resources)
    {
        switch (op)
        {
            case "q": saved.Push(state.Clone()); break;
            case "Q": if (saved.Count > 0) state = saved.Pop(); break;
            // cm multiplies the given matrix into the current transform from the left, as the PDF
            // operator defines.
            case "cm": state.Transform = ToMatrix(Numbers(operands)).Multiply(state.Transform); break;
            case "w": state.LineWidth = Number(operands, 0); break;
            case "J": state.LineCap = (int)Number(operands, 0); break;
            case "j": state.LineJoin = (int)Number(operands, 0); break;
            case "M": state.MiterLimit = Number(operands, 0); break;
            // d takes the dash array and then the phase; a first operand that is not an array
            // throws and the operator is skipped.
            case "d":
                state.DashArray = ((ArrayObject)operands[0]).ToFloats();
                state.DashOffset = Number(operands, 1);
                break;
            case "gs": ApplyExtGState(Lookup(resources, ColorTables.ExtGState, operands[0]) as Host); break;

            // Each segment is stored and also handed to the sink at once; the painting operator
            // that follows tells the sink what to do with the path.
            case "m": AddPath(PathCommand.PathOp.Move, operands); break;
            case "l": AddPath(PathCommand.PathOp.Line, operands); break;
            case "c": AddPath(PathCommand.PathOp.Curve, operands); break;
            case "v": AddPath(PathCommand.PathOp.CurveFromCurrent, operands); break;
            case "y": AddPath(PathCommand.PathOp.CurveToEnd, operands); break;
            case "re": AddPath(PathCommand.PathOp.Rectangle, operands); break;
            case "h": AddPath(PathCommand.PathOp.Close, operands); break;
            case "S": Paint(PathCommand.PathOp.Stroke); break;
            case "s": Paint(PathCommand.PathOp.CloseStroke); break;
            case "f":
            // f and F both fill with the nonzero winding rule.
            case "F": Paint(PathCommand.PathOp.FillWinding); break;
            case "f*": Paint(PathCommand.PathOp.FillAlternate); break;
            case "B": Paint(PathCommand.PathOp.FillStroke); break;
            case "B*": Paint(PathCommand.PathOp.FillStrokeAlternate); break;
            case "b": Paint(PathCommand.PathOp.CloseFillStroke); break;
            case "b*": Paint(PathCommand.PathOp.CloseFillStrokeAlternate); break;
            case "n": Paint(PathCommand.PathOp.EndPath); break;
            // W and W* only note the clip rule; it takes effect at the next painting operator.
            case "W": pendingClip = PathCommand.PathOp.ClipWinding; break;
            case "W*": pendingClip = PathCommand.PathOp.ClipAlternate; break;

            // The device color operators set the space and the color in one step, with the
            // components as operands, e.g. rg 1 0 0 for red.
            case "g": SetColor(false, ColorSpace2.zuf(ColorTables.DeviceGray), operands); break;
            case "G": SetColor(true, ColorSpace2.zuf(ColorTables.DeviceGray), operands); break;
            case "rg": SetColor(false, ColorSpace2.zuf(ColorTables.DeviceRGB), operands); break;
            case "RG": SetColor(true, ColorSpace2.zuf(ColorTables.DeviceRGB), operands); break;
            case "k": SetColor(false, ColorSpace2.zuf(ColorTables.DeviceCMYK), operands); break;
            case "K": SetColor(true, ColorSpace2.zuf(ColorTables.DeviceCMYK), operands); break;
            case "cs":
            case "CS":
            {
                // A name the resources do not resolve is used as it stands; the empty list makes
                // SetColor take the space's initial color.
                ColorSpace2 space = ColorSpace2.zuf(ResolveColorSpace(operands[0], resources));
                SetColor(op == "CS", space, new List<ColorImage>());
                break;
            }
            case "sc":
            case "scn": SetColorOrPattern(false, operands, resources); break;
            case "SC":
            case "SCN": SetColorOrPattern(true, operands, resources); break;

            // BT resets both text matrices to identity and numbers a new text object; BT and ET
            // bracket it for the sink with AcceptTarget and Emit.
            case "BT":
                textMatrix = new AffineMatrix();
                lineMatrix = new AffineMatrix();
                textIndex++;
                sink.AcceptTarget(state);
                break;
            case "ET": sink.Emit(state); break;
            case "Tc": state.CharSpacing = Number(operands, 0); break;
            case "Tw": state.WordSpacing = Number(operands, 0); break;
            case "Tz": state.HorizontalScaling = Number(operands, 0); break;
            case "TL": state.Leading = Number(operands, 0); break;
            case "Ts": state.Rise = Number(operands, 0); break;
            case "Tr": state.RenderMode = (int)Number(operands, 0); break;
            case "Tf":
                state.Font = GetFont(Lookup(resources, ColorTables.Font, operands[0]) as Host);
                state.FontSize = Number(operands, 1);
                break;
            case "Td": MoveLine(Number(operands, 0), Number(operands, 1)); break;
            case "TD":
                // TD also sets the leading to the negated ty, so later T* moves by the same
                // distance; e.g. TD 0 -14 sets the leading to 14.
                state.Leading = -Number(operands, 1);
                MoveLine(Number(operands, 0), Number(operands, 1));
                break;
            case "Tm":
                // Tm replaces both matrices outright instead of combining with them.
                textMatrix = lineMatrix = ToMatrix(Numbers(operands));
                break;
            // T* moves down by the leading: a leading of 14 shifts the line by -14.
            case "T*": MoveLine(0, -state.Leading); break;
            case "Tj": ShowText(operands[0] as PdfStream); break;
            case "'":
                MoveLine(0, -state.Leading);
                ShowText(operands[0] as PdfStream);
                break;
            // The quote operator with three operands sets word and then character spacing, moves
            // to the next line and shows its third operand.
            case "\"":
                state.WordSpacing = Number(operands, 0);
                state.CharSpacing = Number(operands, 1);
                MoveLine(0, -state.Leading);
                ShowText(operands[2] as PdfStream);
                break;
            case "TJ":
            {
                ArrayObject parts = (ArrayObject)operands[0];
                for (int i = 0; i < parts.Count(); i++)
                {
                    if (parts[i] is PdfStream)
                    {
                        ShowText((PdfStream)parts[i]);
                    }
                    else if (parts[i] is PdfNumber)
                    {
                        // Numbers in TJ are thousandths of the font size, and positive values move
                        // the next glyph left; e.g. -250 at size 12 and scaling 100 gives 250/1000
                        // × 12 × 1 = 3 to the right.
                        float shift = -((PdfNumber)parts[i]).FloatValue() / 1000f * state.FontSize * state.HorizontalScaling / 100f;
                        textMatrix = new AffineMatrix(1, 0, 0, 1, shift, 0).Multiply(textMatrix);
                    }
                }
                break;
            }

            case "Do": DrawXObject(Lookup(resources, ColorTables.XObject, operands[0]), resources); break;
            case "sh":
                // The shading is passed with an identity matrix, so only the current state places
                // it.
                if (options.IncludeGraphics())
                {
                    ColorImage shading = Lookup(resources, ColorTables.Shading, operands[0]);
                    if (shading != null) sink.AcceptBitmap(new Bitmap2(state, PatternInfo.Create(shading, new System.Drawing.Drawing2D.Matrix())));
                }
                break;
        }
    }

    /// <summary>The named entry of one kind of resources.</summary>
    private static ColorImage Lookup(Host resources, ColorTables kind, ColorImage name)
    {
        // A missing resource dictionary, a missing group or an operand that is not a name all give
        // null rather than throwing.
        Host group = resources == null ? null : resources.GetDictionary(kind);
        return group == null || !(name is ColorTables) ? null : group.aihm((ColorTables)name);
    }

    private static ColorImage ResolveColorSpace(ColorImage value, Host resources)
    {
        // Values that are not names, such as an array, are returned as given.
        return value is ColorTables ? Lookup(resources, ColorTables.fnu, value) ?? value : value;
    }

    private void ApplyExtGState(Host parameters)
    {
        // Each entry is applied only when present; a missing one leaves that field of the state
        // untouched.
        if (parameters == null) return;
        PdfNumber number;
        if ((number = parameters.GetNumber(ColorTables.LW)) != null) state.LineWidth = number.FloatValue();
        if ((number = parameters.GetNumber(ColorTables.LC)) != null) state.LineCap = number.IntValue();
        if ((number = parameters.GetNumber(ColorTables.LJ)) != null) state.LineJoin = number.IntValue();
        if ((number = parameters.GetNumber(ColorTables.ML)) != null) state.MiterLimit = number.FloatValue();
        if ((number = parameters.GetNumber(new ColorTables("CA"))) != null) state.StrokeAlpha = number.FloatValue();
        if ((number = parameters.GetNumber(new ColorTables("ca"))) != null) state.FillAlpha = number.FloatValue();
        ArrayObject dash = parameters.GetArray(ColorTables.D);
        // D is used only in the form [array phase]; any other shape is ignored.
        if (dash != null && dash.Count() == 2 && dash[0] is ArrayObject)
        {
            state.DashArray = ((ArrayObject)dash[0]).ToFloats();
            state.DashOffset = dash.GetNumber(1).FloatValue();
        }
        ArrayObject font = parameters.GetArray(ColorTables.Font);
        // Font is used only as a two-element array; a first element that is not a dictionary sets
        // the font to null through GetFont.
        if (font != null && font.Count() == 2)
        {
            state.Font = GetFont(font[0] as Host);
            state.FontSize = font.GetNumber(1).FloatValue();
        }
    }

    private void AddPath(PathCommand.PathOp op, List<ColorImage> operands)
    {
        PathCommand command = new PathCommand(state, op, Numbers(operands));
        // A move starts the list afresh, so only segments from the last m onward are sent again
        // for a clip.
        if (op == PathCommand.PathOp.Move) pathCommands.Clear();
        pathCommands.Add(command);
        // The segment reaches the sink as soon as it is read, before the painting operator.
        if (options.IncludeGraphics()) sink.AcceptFormat(command);
    }

    /// <summary>
    /// Paints the path. A clip that W or W* asked for takes effect after the painting: the path
    /// is built again and then clipped to.
    /// </summary>
    private void Paint(PathCommand.PathOp op)
    {
        if (options.IncludeGraphics())
        {
            // With a pending clip, the painting operator goes first and the stored path is sent
            // again so that the clip has a path; n paints nothing and skips this.
            if (pendingClip.HasValue && op != PathCommand.PathOp.EndPath)
            {
                sink.AcceptFormat(new PathCommand(state, op, new float[0]));
                foreach (PathCommand command in pathCommands) sink.AcceptFormat(new PathCommand(state, command.GetOperator(), command.GetOperands()));
            }
            // A clip is followed by EndPath, so the sink sees the paint if any, then the clip rule
            // and n; without a clip only the painting operator is sent.
            if (pendingClip.HasValue)
            {
                sink.AcceptFormat(new PathCommand(state, pendingClip.Value, new float[0]));
                sink.AcceptFormat(new PathCommand(state, PathCommand.PathOp.EndPath, new float[0]));
            }
            else
            {
                sink.AcceptFormat(new PathCommand(state, op, new float[0]));
            }
        }
        // Both are reset even when graphics are excluded, so a clip never carries over to a later
        // path.
        pendingClip = null;
        pathCommands.Clear();
    }

    private void SetColor(bool stroke, ColorSpace2 space, List<ColorImage> operands)
    {
        // No operands means the space's initial color, as for cs and CS; a pattern space with no
        // operands gets black.
        float[] components = operands.Count == 0 ? space.InitialColor() : Numbers(operands);
        System.Drawing.Color color = space is PatternColorSpace && operands.Count == 0 ? System.Drawing.Color.Black : space.__n74b89686aa75220d497e28b3(components);
        if (stroke)
        {
            state.StrokeSpace = space;
            state.StrokeColor = color;
        }
        else
        {
            state.FillSpace = space;
            state.FillColor = color;
            // A plain fill color replaces any pattern paint set earlier.
            state.Paint = null;
        }
    }

    private void SetColorOrPattern(bool stroke, List<ColorImage> operands, Host resources)
    {
        ColorSpace2 space = stroke ? state.StrokeSpace : state.FillSpace;
        // A trailing name marks a pattern: it is looked up and removed, leaving only the
        // components, if any, in the list.
        if (operands.Count > 0 && operands[operands.Count - 1] is ColorTables)
        {
            Host pattern = Lookup(resources, ColorTables.Pattern, operands[operands.Count - 1]) as Host;
            operands.RemoveAt(operands.Count - 1);
            // Stroke patterns and names that resolve to nothing change nothing further.
            if (stroke || pattern == null) return;
            PdfNumber type = pattern.GetNumber(ColorTables.PatternType);
            FillElement shading = null;
            // Only type 2 patterns get a shading; any other type gets a PatternPaint with null
            // shading.
            if (type != null && type.IntValue() == 2)
            {
                ArrayObject m = pattern.GetArray(ColorTables.Matrix);
                AffineMatrix patternMatrix = m != null && m.Count() == 6 ? ToMatrix(m.ToFloats()) : new AffineMatrix();
                // The pattern matrix is combined with pageTransform, not the current transform; a
                // matrix without six values counts as identity.
                shading = PatternInfo.Create(pattern.aihm(ColorTables.Shading), patternMatrix.Multiply(pageTransform).ToMatrix());
            }
            if (operands.Count > 0) state.FillColor = space.__n74b89686aa75220d497e28b3(Numbers(operands));
            state.Paint = new PatternPaint(shading);
            return;
        }
        System.Drawing.Color color = space.__n74b89686aa75220d497e28b3(Numbers(operands));
        if (stroke)
        {
            state.StrokeColor = color;
        }
        else
        {
            state.FillColor = color;
            state.Paint = null;
        }
    }

    private FontBase GetFont(Host dictionary)
    {
        if (dictionary == null) return null;
        FontBase font;
        // A dictionary that FontBase.Create cannot build becomes a PlainFont, so a non-null
        // dictionary always yields a font.
        if (!fonts.TryGetValue(dictionary, out font))
        {
            font = FontBase.Create(dictionary, document, options) ?? new PlainFont(dictionary);
            fonts[dictionary] = font;
        }
        return font;
    }

    private void MoveLine(float x, float y)
    {
        // Td, TD and T* offset from the start of the current line, not from the current glyph, and
        // the text position moves to the new line start.
        textMatrix = lineMatrix = new AffineMatrix(1, 0, 0, 1, x, y).Multiply(lineMatrix);
    }

    /// <summary>
    /// Hands on each glyph of the string with its matrix (text space without the font size, to
    /// device space), and moves the text matrix past it.
    /// </summary>
    private void ShowText(PdfStream text)
    {
        // Without a font, as before any Tf, the string is dropped and the text position does not
        // move.
        if (text == null || state.Font == null) return;
        float[] widths;
        string characters = state.Font.DecodeText(text.__n085d2b813388c3d40397da8d(), out widths);
        float scale = state.HorizontalScaling / 100f;
        // True when the string decoded to one character per byte; word spacing is added only then,
        // on a decoded space.
        bool singleBytes = characters.Length == text.alja();
        for (int i = 0; i < characters.Length; i++)
        {
            int codePoint = characters[i];
            float width = i < widths.Length ? widths[i] : 0f;
            // A surrogate pair is passed as one code point at its high half; the low half is not
            // passed but still advances by its own width.
            if (char.IsHighSurrogate(characters[i]) && i + 1 < characters.Length && char.IsLowSurrogate(characters[i + 1]))
            {
                codePoint = char.ConvertToUtf32(characters[i], characters[i + 1]);
            }
            // Horizontal scaling applies first, then the text matrix, then the current transform;
            // the font size is not part of this matrix.
            AffineMatrix glyphMatrix = new AffineMatrix(scale, 0, 0, 1, 0, 0).Multiply(textMatrix).Multiply(state.Transform);
            if (codePoint != characters[i] || !char.IsLowSurrogate(characters[i]))
            {
                sink.Accept(new ColorSpace(state, glyphMatrix, codePoint, width, textIndex));
            }
            // Width times size, plus character spacing and any word spacing, then scaled; e.g.
            // width 0.5 at size 10 with Tc 1 and Tz 100 moves 6.
            float advance = width * state.FontSize + state.CharSpacing + (singleBytes && characters[i] == ' ' ? state.WordSpacing : 0f);
            textMatrix = new AffineMatrix(1, 0, 0, 1, advance * scale, 0).Multiply(textMatrix);
        }
    }

    private void DrawXObject(ColorImage value, Host resources)
    {
        ContentStream stream = PageSource.ResolveStream(value);
        if (stream == null) return;
        // Image XObjects go to the sink and forms run as nested content; any other subtype, or a
        // form past MaxFormDepth, draws nothing.
        ColorTables subtype = stream.aiht(ColorTables.gfy);
        if (ColorTables.Image.Equals(subtype))
        {
            if (options.IncludeGraphics()) sink.AcceptHeader(new ImageCommand(new ImageDecoder(stream), state));
        }
        else if (ColorTables.Form.Equals(subtype) && formDepth < MaxFormDepth)
        {
            // A form runs on a saved copy of the state, restored in finally even when the form
            // throws, so nothing it sets outlasts it.
            saved.Push(state.Clone());
            formDepth++;
            try
            {
                ArrayObject matrix = stream.GetArray(ColorTables.Matrix);
                // The form matrix is multiplied into the current transform from the left, as cm
                // does.
                if (matrix != null && matrix.Count() == 6) state.Transform = ToMatrix(matrix.ToFloats()).Multiply(state.Transform);
                ArrayObject box = stream.GetArray(ColorTables.BBox);
                if (box != null && box.Count() == 4 && options.IncludeGraphics())
                {
                    float[] v = box.ToFloats();
                    // The box [x0 y0 x1 y1] becomes a rectangle clip of x, y, width, height; e.g.
                    // [10 20 110 70] gives 10 20 100 50.
                    sink.AcceptFormat(new PathCommand(state, PathCommand.PathOp.Rectangle, new[] { v[0], v[1], v[2] - v[0], v[3] - v[1] }));
                    sink.AcceptFormat(new PathCommand(state, PathCommand.PathOp.ClipWinding, new float[0]));
                    sink.AcceptFormat(new PathCommand(state, PathCommand.PathOp.EndPath, new float[0]));
                }
                // When the form has no dictionary under that key, the resources of the content
                // that drew it are used.
                Run(PageSource.ajwn(stream), stream.GetDictionary(ColorTables.gdf) ?? resources);
            }
            finally
            {
                formDepth--;
                state = saved.Pop();
            }
        }
    }

    /// <summary>
    /// Reads an inline image (BI, its entries, ID, its data, EI) and hands it on.
    /// </summary>
    private void InlineImage(ObjectReader reader, Host resources)
    {
        Dictionary<string, ColorImage> entries = new Dictionary<string, ColorImage>();
        ColorImage key;
        // Key and value pairs are read until the ID operator; a null from the reader ends the loop
        // early.
        while ((key = reader.aiid()) != null && !(key.abeh() == ColorImage.OperatorKind && key.ToString() == "ID"))
        {
            ColorImage value = reader.aiid();
            // Abbreviated keys and color space names are expanded, so the decoder gets the long
            // names an image XObject uses.
            if (key is ColorTables && value != null) entries[ExpandKey(key.ToString())] = ExpandValue(value);
        }
        // The data is read even when graphics are excluded, so the objects read next do not start
        // inside the image data.
        byte[] data = reader.GetReader().ReadInlineData();
        ColorImage space;
        // A named color space is resolved against the resources the same way cs resolves it.
        if (entries.TryGetValue("ColorSpace", out space)) entries["ColorSpace"] = ResolveColorSpace(space, resources);
        if (options.IncludeGraphics()) sink.AcceptHeader(new ImageCommand(new ImageDecoder(new Host(entries), data), state));
    }

    private static string ExpandKey(string key)
    {
        // Inline image abbreviations; any other key passes through unchanged.
        switch (key)
        {
            case "BPC": return "BitsPerComponent";
            case "CS": return "ColorSpace";
            case "D": return "Decode";
            case "DP": return "DecodeParms";
            case "F": return "Filter";
            case "H": return "Height";
            case "IM": return "ImageMask";
            case "I": return "Interpolate";
            case "W": return "Width";
            default: return key;
        }
    }

    private static ColorImage ExpandValue(ColorImage value)
    {
        // Only names are expanded: G, RGB and CMYK become the device spaces and other values are
        // returned unchanged.
        if (!(value is ColorTables)) return value;
        switch (value.ToString())
        {
            case "G": return ColorTables.DeviceGray;
            case "RGB": return ColorTables.DeviceRGB;
            case "CMYK": return ColorTables.DeviceCMYK;
            default: return value;
        }
    }
}

/// <summary>
/// Gives the content of a page as one stream: its content streams decoded and joined.
/// </summary>
internal static class LayerFactory
{
    public static ContentStream GetPage(PageSource source, int page)
    {
        // Contents may be one stream or an array of them; a page without Contents gives an empty
        // stream.
        ColorImage contents = source.GetHost(page).aihm(ColorTables.Contents);
        MemoryStream joined = new MemoryStream();
        List<ColorImage> parts = new List<ColorImage>();
        if (contents is ArrayObject)
        {
            ArrayObject array = (ArrayObject)contents;
            for (int i = 0; i < array.Count(); i++) parts.Add(array[i]);
        }
        else if (contents != null)
        {
            parts.Add(contents);
        }
        foreach (ColorImage part in parts)
        {
            ContentStream stream = PageSource.ResolveStream(part);
            // Parts that do not resolve to a stream are skipped.
            if (stream == null) continue;
            byte[] data = PageSource.ajwn(stream);
            joined.Write(data, 0, data.Length);
            // A newline after each part keeps the last token of one stream from running into the
            // first token of the next.
            joined.WriteByte((byte)'\n');
        }
        // The joined stream gets an empty dictionary and carries none of the entries of the page's
        // own streams.
        return new ContentStream(new Dictionary<string, ColorImage>(), joined.ToArray());
    }
}

/*
 * Turns page drawing calls (glyphs, polylines, path geometry, pictures, clip groups and marked
 * content) into the bytes of one PDF page content stream. It also records which fonts, images and
 * transparency states that stream refers to, and which annotations it creates. Text calls keep one
 * text object and one glyph array open across calls and close them only when color, font, matrix
 * or position forces it. Graphic calls close any open text first. When drawing is done,
 * CloseAndGetBytes returns the stream. WriteResourceDictionary, WriteAnnotations and
 * RegisterResources then write the recorded resources through the shared PdfWriter.
 */
using SautinSoft.Document;
using SautinSoft.Document.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Writes the content stream of a PDF page.
/// </summary>
internal sealed class PdfContentWriter : Canvas
{
	/// <summary>
	/// Shared PdfWriter; it supplies new object numbers, options, the image reuse map, and the
	/// resource and annotation lists.
	/// </summary>
	private PdfWriter writer;
	/// <summary>
	/// Target of the drawing; annotations, widgets and cropped images are created only when it is a
	/// PageObject.
	/// </summary>
	private GraphicsState graphicsState;
	/// <summary>
	/// Bytes of the content stream being built; CloseAndGetBytes returns a copy of them.
	/// </summary>
	private MemoryStream content;
	private List<ImageXObject> images;
	/// <summary>
	/// Maps each font resource to the name used for it in this stream; the names are handed out by
	/// insertion count, so the first font gets suffix 0, the next 1, and so on.
	/// </summary>
	private Dictionary<RecordBase2, string> fontNames;
	/// <summary>
	/// Transparency states, keyed by alpha value; one object per distinct alpha value on this page.
	/// </summary>
	private Dictionary<int, TransparencyState> fillAlphaStates;
	private Dictionary<int, TransparencyState> strokeAlphaStates;
	private List<PdfObjectBase> annotations;
	/// <summary>
	/// Nodes pushed by the begin overload of Canvas.Emit and popped by the end overload; the two
	/// calls must be paired.
	/// </summary>
	private Stack<TreeNode> nodes;
	/// <summary>
	/// Set while a form field node is open, so its painted content is skipped and a widget is
	/// written in its place.
	/// </summary>
	private bool suppressed;
	private bool inText;
	private bool inArray;
	/// <summary>
	/// Count of open clip groups; CloseAndGetBytes closes any that are still open.
	/// </summary>
	private int groupDepth;
	private int markedDepth;
	/// <summary>
	/// Glyph indices collected for the current array run, encoded and written by FlushGlyphs.
	/// </summary>
	private List<int> glyphs;
	private CharacterFormatting lastFormat = null; // Last character formatting.
	private RecordBase2 lastFont = null; // Last font.
	private Matrix2D lastMatrix = null; // Last matrix.
	/// <summary>
	/// Kept in text space units, where one unit equals the font size, so that each new run can be
	/// placed relative to the previous one.
	/// </summary>
	private double lastTextX = 0; // Last text x offset.
	private double lastRight = 0; // Right x coordinate of last glyph.

	public PdfContentWriter(PdfWriter writer, GraphicsState graphicsState)
	{
		this.writer = writer;
		this.graphicsState = graphicsState;
		this.glyphs = new List<int>();

		this.content = new MemoryStream();
		this.images = new List<ImageXObject>();
		this.fontNames = new Dictionary<RecordBase2, string>();
		this.fillAlphaStates = new Dictionary<int, TransparencyState>();
		this.strokeAlphaStates = new Dictionary<int, TransparencyState>();
		this.annotations = new List<PdfObjectBase>();

		this.nodes = new Stack<TreeNode>();
		this.groupDepth = 0;
		this.markedDepth = 0;
	}

	public void WriteChar(char value)
	{
		// Writes only the low byte of the character, so callers must pass characters below 256.
		this.content.WriteByte((byte)value);
	}

	public void WriteString(string value)
	{
		// Writes the string's bytes with no escaping; the caller must supply valid operator text.
		byte[] bytes = ByteConverter.ToBytes(value);
		this.content.Write(bytes, 0, bytes.Length);
	}

	public void WriteLine(string value)
	{
		this.WriteString(value);
		this.WriteChar('\n');
	}

	public void WriteStringOperand(byte[] bytes, bool hex)
	{
		// In hex form each pair of bytes becomes one 16 bit code, so the array must have an even
		// length; for example bytes 0x01 0x2A give code 298.
		if (hex)
		{
			this.WriteChar('<');
			for (int i = 0; i < bytes.Length; i += 2)
			{
				int code = ((int)(bytes[i]) << 8) + ((int)(bytes[i + 1]));
				this.WriteString(string.Format(StringTable.GetString2(1268131316), code));
			}
			this.WriteChar('>');
		}
		else
		{
			this.WriteChar('(');
			// In literal form the parentheses and backslash are escaped, bytes from 32 to 127 are
			// written as they are, and other bytes become a three digit octal escape, e.g. byte 10
			// becomes \012.
			for (int i = 0; i < bytes.Length; i++)
			{
				char symbol = (char)bytes[i];
				if (symbol == '(' || symbol == ')' || symbol == '\\')
				{
					this.WriteChar('\\');
					this.WriteChar(symbol);
				}
				else if (symbol < 32 || symbol > 127)
				{
					this.WriteChar('\\');
					this.WriteString(System.Convert.ToString((int)symbol, 8).PadLeft(3, '0'));
				}
				else
				{
					this.WriteChar(symbol);
				}
			}
			this.WriteChar(')');
		}
	}

	private void FlushGlyphs() // Finish text.
	{
		// Fonts of the RangeListWriter kind take two byte hex codes; the others take literal
		// strings.
		WriteStringOperand(this.lastFont.EncodeIndices(this.glyphs.ToArray()), this.lastFont is RangeListWriter);
		this.glyphs.Clear();
	}

	private void CloseTextArray() // Finish array.
	{
		// Does nothing when no array is open, so callers may call it whenever state changes.
		if (this.inArray == false)
			return;

		FlushGlyphs();
		WriteLine(StringTable.GetString2(1268131303));
		this.inArray = false;
	}

	private void WriteKerning(int kerning) // Serialize kerning.
	{
		// The pending glyphs must be written before the number, so that the adjustment falls
		// between the right glyphs.
		FlushGlyphs();
		WriteString(kerning.ToString());
	}

	private void SetTextObject(bool open)
	{
		if (open)
		{
			// Opening is idempotent, so each glyph can ask for a text object.
			if (this.inText == true)
				return;

			WriteLine(StringTable.GetString2(1267740335));
			WriteLine(StringTable.GetString2(1268142669));
			this.glyphs.Clear();

			// Clearing the cached format, font and matrix makes the next glyph write its color,
			// font and matrix afresh inside the new text object.
			this.lastFormat = null;
			this.lastFont = null;
			this.lastMatrix = null;
			this.inText = true;
			this.inArray = false;
		}
		else
		{
			if (this.inText)
			{
				// Any open glyph array is closed before the text object ends.
				CloseTextArray();
				WriteLine(StringTable.GetString2(1268142660));
				WriteLine(StringTable.GetString2(1268153831));
				this.inText = false;
			}
		}
	}

	/// <summary>
	/// Adds one glyph to the open array. Before that it writes color, transparency, rendering mode,
	/// font and text matrix, each only when it differs from the cached value. A change of format,
	/// font or matrix, or a gap of one em or more, closes the array, so a new run starts with a
	/// fresh position.
	/// </summary>
	public void Emit(int code, CharacterFormatting format, BindingHelper font, LayoutRect bounds, Matrix2D matrix)
	{
		// Content suppressed?
		if (suppressed)
			return;

		SetTextObject(true);

		// Symbol replacement.
		if (CodePointConverter.IsHyphenCharacter(code))
			code = 45;

		// Color.
		if (format != lastFormat)
		{
			if (lastFormat == null || format.ilq != lastFormat.ilq)
			{
				CloseTextArray();
				// Auto or empty colors are drawn as black.
				Color2 color = format.ilq.Value.IsAuto() || format.ilq.Value.IsEmpty() ? Color2.Black : format.ilq.Value;

				// Color with alpha.
				if (format.imc.Value == false)
				{
					WriteLine(string.Format(StringTable.GetString2(1268131292), PdfWriter.FormatLongReal(color.GetRed() / 255.0), PdfWriter.FormatLongReal(color.GetGreen() / 255.0), PdfWriter.FormatLongReal(color.GetBlue() / 255.0)));
					// Transparency state.
					TransparencyState state = null;
					// Alpha states are created once per alpha value and reused by every later
					// glyph or path with the same alpha; the object number is taken from the
					// writer on first use.
					if (this.fillAlphaStates.TryGetValue(color.GetAlpha(), out state) == false)
					{
						state = new TransparencyState(this.writer.NextObjectNumber());
						state.FillAlpha = color.GetAlpha();
						this.fillAlphaStates[color.GetAlpha()] = state;
					}
					WriteLine(string.Format(StringTable.GetString2(1268131271), state.GetObjectNumber()));
				}
				else
				{
					WriteLine(string.Format(StringTable.GetString2(1268131255), PdfWriter.FormatLongReal(color.GetRed() / 255.0), PdfWriter.FormatLongReal(color.GetGreen() / 255.0), PdfWriter.FormatLongReal(color.GetBlue() / 255.0)));
					// Transparency state.
					TransparencyState state = null;
					if (this.strokeAlphaStates.TryGetValue(color.GetAlpha(), out state) == false)
					{
						state = new TransparencyState(this.writer.NextObjectNumber());
						state.StrokeAlpha = color.GetAlpha();
						this.strokeAlphaStates[color.GetAlpha()] = state;
					}
					WriteLine(string.Format(StringTable.GetString2(1268131271), state.GetObjectNumber()));
				}
			}

			// Text rendering mode.
			if (lastFormat == null || format.ima != lastFormat.ima || format.imc != lastFormat.imc)
			{
				CloseTextArray();
				if (format.ima.Value == true)
					WriteLine(StringTable.GetString2(1268131226));
				else if (format.imc.Value == false)
					WriteLine(StringTable.GetString2(1268131223));
				else
					WriteLine(StringTable.GetString2(1268131212));
			}

			// After a new text object, the format is cached again; resetting lastFont forces the
			// font line to be written too.
			if (lastFormat == null)
				lastFont = null;
			lastFormat = format;
		}

		// GetEmbedding is treated as embedded when it has no value.
		bool embedded = font.Font is ArchiveEntry && (font.Font.GetEmbedding() == null || font.Font.GetEmbedding());
		// Whatever the other conditions say, a subset is asked for only if the font allows
		// embedding.
		bool subset = (embedded || code > 255 || font.Font.NeedsUnicode() || this.writer.GetOptions().IsLocked() || this.writer.GetOptions().IsReadOnly()) && font.Font.CanEmbed();
		RecordBase2 resource = this.writer.GetObjects().GetFontResource(font.Font, subset, this.writer.GetOptions().GetFontEmbedding());

		string fontName = null;
		bool known = this.fontNames.TryGetValue(resource, out fontName);
		if (!known)
		{
			fontName = StringTable.GetString2(1268131193) + this.fontNames.Count.ToString();
			this.fontNames.Add(resource, fontName);
		}
		// The font is compared by reference against the one in use, so a resource already named is
		// selected again only when it changes.
		if (resource != this.lastFont)
		{
			CloseTextArray();
			this.lastFont = resource;
			WriteLine(string.Format(StringTable.GetString2(1268131184), fontName));
		}

		matrix = matrix.Clone();
		// Combines the font size into the matrix, with the y axis flipped and the origin at
		// bounds.Top, so text space units are ems.
		matrix.Multiply(new Matrix2D(font.FontSize, 0, 0, -font.FontSize, 0, bounds.Top), false);
		if (matrix.Equals(lastMatrix) == false)
		{
			CloseTextArray();
			WriteLine(PdfWriter.FormatFixedPoint(matrix[0]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[1]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[2]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[3]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[4]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[5]) + StringTable.GetString2(1268131169));

			this.lastTextX = 0;
			this.lastMatrix = matrix;
		}
		else if (inArray)
		{
			// Gap in thousandths of an em, negated as PDF array numbers expect. For example, font
			// size 10 with left 105 and lastRight 104.5 gives 0.5*1000/10 = 50, written as -50.
			// The cast truncates, so gaps below 1/1000 em give 0 and nothing is written.
			int kerning = (int)((bounds.Left - lastRight) * 1000 / font.FontSize) * -1;
			if (System.Math.Abs(kerning) > 0)
			{
				// Gaps of a full em or more close the array; a new positioned run then follows.
				if (System.Math.Abs(kerning) < 1000)
				{
					WriteKerning(kerning);
				}
				else
				{
					CloseTextArray();
				}
			}
		}

		if (!inArray)
		{
			// Offset is measured from the previous run start within the same matrix. For example,
			// font size 12 with left 36 gives 3; a later run at left 60 gives 5 - 3 = 2.
			double offset = (bounds.Left / font.FontSize) - this.lastTextX;
			this.lastTextX += offset;
			WriteLine(PdfWriter.FormatShortReal(offset) + StringTable.GetString2(1268131167));

			WriteChar('[');
			inArray = true;
		}

		// Right edge of this glyph, the base for the next glyph's kerning.
		lastRight = bounds.Left + bounds.Width;
		glyphs.Add(code);
	}

	private void PaintPath(BorderStyle border, BrushInfo brush, Matrix2D matrix)
	{
		// Bit 1 marks a stroke and bit 2 marks a fill, so the value picks the painting operator at
		// the end: 1 stroke, 2 fill, 3 both.
		int paintMode = 0;

		// Outline line.
		if (border != null && border.GetOwner() is GradientFill && !(border.GetOwner() as GradientFill).GetColor().IsEmpty())
		{
			Color2 color = (border.GetOwner() as GradientFill).GetColor();

			// Color.
			WriteLine(string.Format(StringTable.GetString2(1268131292), PdfWriter.FormatLongReal(color.GetRed() / 255.0), PdfWriter.FormatLongReal(color.GetGreen() / 255.0), PdfWriter.FormatLongReal(color.GetBlue() / 255.0)));

			// Transparency state.
			TransparencyState state = null;
			if (this.fillAlphaStates.TryGetValue(color.GetAlpha(), out state) == false)
			{
				state = new TransparencyState(this.writer.NextObjectNumber());
				state.FillAlpha = color.GetAlpha();
				this.fillAlphaStates[color.GetAlpha()] = state;
			}
			WriteLine(string.Format(StringTable.GetString2(1268131271), state.GetObjectNumber()));

			// Line width.
			WriteLine(PdfWriter.FormatLongReal(border.Width) + StringTable.GetString2(1268131147));

			// Line cap.
			Pen2 cap = border.GetStroke();
			// Cap and join styles not listed write nothing and keep the current default.
			switch (cap)
			{
				case Pen2.Round:
					WriteLine(StringTable.GetString2(1268131138));
					break;
				case Pen2.Square:
					WriteLine(StringTable.GetString2(1268131128));
					break;
			}

			// Dashing.
			ArrowStyle dash = border.GetFill();
			// Dash lengths scale with the line width. For width 2, Dash gives 6, DashDot gives 6 2
			// 2 2, and Dot gives 2.
			switch (dash)
			{
				case ArrowStyle.Dash:
					WriteLine(string.Format(StringTable.GetString2(1268131126), PdfWriter.FormatLongReal(border.Width * 3)));
					break;
				case ArrowStyle.DashDot:
					WriteLine(string.Format(StringTable.GetString2(1268131110), PdfWriter.FormatLongReal(border.Width * 3), PdfWriter.FormatLongReal(border.Width), PdfWriter.FormatLongReal(border.Width), PdfWriter.FormatLongReal(border.Width)));
					break;
				case ArrowStyle.DashDotDot:
					WriteLine(string.Format(StringTable.GetString2(1268131073), PdfWriter.FormatLongReal(border.Width * 3), PdfWriter.FormatLongReal(border.Width), PdfWriter.FormatLongReal(border.Width), PdfWriter.FormatLongReal(border.Width), PdfWriter.FormatLongReal(border.Width), PdfWriter.FormatLongReal(border.Width)));
					break;
				case ArrowStyle.Dot:
					WriteLine(string.Format(StringTable.GetString2(1268131126), PdfWriter.FormatLongReal(border.Width)));
					break;
			}

			// Line join.
			LineJoin2 join = border.GetJoin();
			switch (join)
			{
				case LineJoin2.Round:
					WriteLine(StringTable.GetString2(1268131557));
					break;
				case LineJoin2.Bevel:
					WriteLine(StringTable.GetString2(1268131539));
					break;
			}

			paintMode++;
		}

		// Fill.
		if (brush != null && brush is GradientFill && !(brush as GradientFill).GetColor().IsEmpty())
		{
			Color2 fillColor = (brush as GradientFill).GetColor();
			if (fillColor.IsAuto())
				fillColor = Color2.Black;

			// Color.
			WriteLine(string.Format(StringTable.GetString2(1268131255), PdfWriter.FormatLongReal(fillColor.GetRed() / 255.0), PdfWriter.FormatLongReal(fillColor.GetGreen() / 255.0), PdfWriter.FormatLongReal(fillColor.GetBlue() / 255.0)));
			TransparencyState fillState = null;
			if (this.strokeAlphaStates.TryGetValue(fillColor.GetAlpha(), out fillState) == false)
			{
				fillState = new TransparencyState(this.writer.NextObjectNumber());
				fillState.StrokeAlpha = fillColor.GetAlpha();
				this.strokeAlphaStates[fillColor.GetAlpha()] = fillState;
			}
			WriteLine(string.Format(StringTable.GetString2(1268131271), fillState.GetObjectNumber()));
			paintMode += 2;
		}

		if (brush != null && brush is PictureBrush && !(brush as PictureBrush).IsEmpty())
		{
			PictureBrush pictureBrush = brush as PictureBrush;
			// A picture brush draws its image through the matrix mapped onto the unit square,
			// before the path is painted.
			this.Emit(pictureBrush.GetPicture(), new LayoutRect(0, 0, 1, 1), matrix);
		}

		switch (paintMode)
		{
			// 0 means empty brush and pen.
			case 1: // Stroke
				WriteLine(StringTable.GetString2(1267865910));
				break;
			case 2: // Fill
				WriteLine(StringTable.GetString2(1268131529));
				break;
			case 3: // FillStroke
				WriteLine(StringTable.GetString2(1267767493));
				break;
			// Paint mode 0 ends the path without painting it.
			default:
				WriteLine(StringTable.GetString2(1268153688));
				break;
		}
	}

	private void WritePolyline(Point3[] points) // Path start.
	{
		// The points must hold at least one point; callers pass only arrays that are already
		// transformed.
		WriteLine(string.Format(StringTable.GetString2(1268131527), PdfWriter.FormatShortReal(points[0].GetX()), PdfWriter.FormatShortReal(points[0].GetY())));

		for (int i = 1; i < points.Length; i++)
			WriteLine(string.Format(StringTable.GetString2(1268131511), PdfWriter.FormatShortReal(points[i].GetX()), PdfWriter.FormatShortReal(points[i].GetY())));

		// Close path if first and last points are similar
		if (points[0] == points[points.Length - 1])
			WriteLine(StringTable.GetString2(1267767501));
	}

	private void WriteGeometry(PathSegmentList path, Matrix2D matrix)
	{
		matrix = matrix.Clone();
		// Folds 1/width by 1/height of the path context into a copy of the matrix; a width or
		// height of zero or less counts as 1, so there is no division by zero.
		matrix.Scale(1 / (path.GetContext().Width <= 0 ? 1 : (double)path.GetContext().Width), 1 / (path.GetContext().Height <= 0 ? 1 : (double)path.GetContext().Height));
		Point3 current = new Point3();

		// First point M.
		Child first = path.FirstOrDefault();
		// A path that does not open with a move segment starts at the transformed origin.
		if (first != null && (!(first is FormulaWrapper)))
		{
			Point3 origin = matrix.Transform(new Point3(0, 0));
			WriteLine(string.Format(StringTable.GetString2(1268131527), PdfWriter.FormatShortReal(origin.GetX()), PdfWriter.FormatShortReal(origin.GetY())));
		}

		// Each segment is written by its kind.
		foreach (Child segment in path)
		{
			switch (segment.Kind())
			{
				case ValueKind.Move:

					// move to
					current = ((FormulaWrapper)segment).GetFormula();
					Point3 moveTo = matrix.Transform(current);
					WriteLine(string.Format(StringTable.GetString2(1268131527), PdfWriter.FormatShortReal(moveTo.GetX()), PdfWriter.FormatShortReal(moveTo.GetY())));
					break;
				case ValueKind.Line:

					// line to
					current = ((LineSegment)segment).GetEnd();
					Point3 lineTo = matrix.Transform(current);
					WriteLine(string.Format(StringTable.GetString2(1268131511), PdfWriter.FormatShortReal(lineTo.GetX()), PdfWriter.FormatShortReal(lineTo.GetY())));
					break;
				case ValueKind.Close:

					// close
					WriteLine(StringTable.GetString2(1267767501));
					break;
				case ValueKind.Arc:

					// arc
					Thickness arc = (Thickness)segment;
					// The arc is built as Bezier points around the origin and then shifted, so
					// that its first point lands on current.
					Point3[] curve = ImageScaler.ArcToBeziers(new Point3(0, 0), new Size2(arc.GetLeft(), arc.GetTop()), arc.GetRight(), arc.GetBottom());
					if (curve.Length > 0)
					{
						Matrix2D shift = new Matrix2D();
						shift.Translate(-(curve[0]).GetX() + current.GetX(), -(curve[0]).GetY() + current.GetY()); // First vertex is mean to has the same coordinate as last vertex
						curve = shift.TransformAll(curve);
						// Points after the first come in threes, two control points and an end
						// point, one curve operator per triple.
						for (int i = 1; i < curve.Length; i += 3)
						{
							Point3 control1 = matrix.Transform(curve[i]);
							Point3 control2 = matrix.Transform(curve[i + 1]);
							Point3 end = matrix.Transform(curve[i + 2]);
							WriteLine(string.Format(StringTable.GetString2(1268131495), PdfWriter.FormatShortReal(control1.GetX()), PdfWriter.FormatShortReal(control1.GetY()), PdfWriter.FormatShortReal(control2.GetX()), PdfWriter.FormatShortReal(control2.GetY()), PdfWriter.FormatShortReal(end.GetX()), PdfWriter.FormatShortReal(end.GetY())));
						}
						current = curve[curve.Length - 1];
					}
					break;
				case ValueKind.Cubic:
					{
						// cubic bezier
						Point3 control1 = matrix.Transform(((CubicSegment)segment).GetControl1());
						Point3 control2 = matrix.Transform(((CubicSegment)segment).GetControl2());
						current = ((CubicSegment)segment).GetEnd();
						Point3 end = matrix.Transform(current);
						WriteLine(string.Format(StringTable.GetString2(1268131495), PdfWriter.FormatShortReal(control1.GetX()), PdfWriter.FormatShortReal(control1.GetY()), PdfWriter.FormatShortReal(control2.GetX()), PdfWriter.FormatShortReal(control2.GetY()), PdfWriter.FormatShortReal(end.GetX()), PdfWriter.FormatShortReal(end.GetY())));
					}
					break;
				case ValueKind.Quadratic:
					{
						// quadratic bezier
						Point3 control = matrix.Transform(((QuadSegment)segment).GetControl());
						current = ((QuadSegment)segment).GetEnd();
						Point3 end = matrix.Transform(current);
						WriteLine(string.Format(StringTable.GetString2(1268131463), PdfWriter.FormatShortReal(control.GetX()), PdfWriter.FormatShortReal(control.GetY()), PdfWriter.FormatShortReal(end.GetX()), PdfWriter.FormatShortReal(end.GetY())));
						break;
					}
			}
		}
	}

	public void Emit(Point3[] points, BorderStyle border, BrushInfo brush, Matrix2D matrix)
	{
		// Fewer than two points make no line, so nothing is written.
		if (suppressed || points.Length < 2)
			return;

		// Path operators are not allowed inside a text object, so any open text is closed first.
		SetTextObject(false);
		WriteLine(StringTable.GetString2(1267740335));

		WritePolyline(matrix.TransformAll(points));
		PaintPath(border, brush, matrix);

		WriteLine(StringTable.GetString2(1268153831));
	}

	public void Emit(PathSegmentList path, BorderStyle border, BrushInfo brush, Matrix2D matrix)
	{
		if (suppressed)
			return;

		SetTextObject(false);
		WriteLine(StringTable.GetString2(1267740335));

		WriteGeometry(path, matrix);
		PaintPath(border, brush, matrix);

		WriteLine(StringTable.GetString2(1268153831));
	}

	public void Emit(PictureData picture, LayoutRect bounds, Matrix2D matrix)
	{
		// Pictures of unknown format are skipped.
		if (suppressed || picture.GetFormat() == PictureFormat.Unknown)
			return;

		// Scale EMF image because it contains width and height in the original coordinates.
		if (picture.GetFormat() == PictureFormat.Emf)
			picture.ResizeToPng(new Size2(bounds.Width, bounds.Height));

		SetTextObject(false);
		WriteLine(StringTable.GetString2(1267740335));

		matrix = matrix.Clone();
		// Maps the unit square of the image onto bounds with y flipped. For example, left 10, top
		// 20, width 100 and height 50 give 100 0 0 -50 10 70.
		matrix.Multiply(new Matrix2D(bounds.Width, 0, 0, -bounds.Height, bounds.Left, bounds.Top + bounds.Height), false);

		// Zoom + Move.
		string transform = PdfWriter.FormatFixedPoint(matrix[0]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[1]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[2]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[3]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[4]) + StringTable.GetString2(1267884061) + PdfWriter.FormatFixedPoint(matrix[5]);
		WriteLine(transform + StringTable.GetString2(1268131439));

		// Image resource.
		int objectNumber = -1;
		bool reused = false;
		if (writer.GetObjectOffsets().Count > 0)
		{
			// Looks for an image written before by a fingerprint: data length, image size, and the
			// bytes at the end, the middle and three quarters of the data. FirstOrDefault returns
			// a value of 0 when nothing matches.
			KeyValuePair<PdfWriter.ObjectReference, int> match = writer.GetObjectOffsets().FirstOrDefault(entry =>
				entry.Key.ObjectNumber == picture.GetData().Length &&
				Equals(entry.Key.Target, picture.GetImageSize()) &&
				entry.Key.Flags == picture.GetData()[picture.GetData().Length - 1] &&
				entry.Key.Generation == picture.GetData()[picture.GetData().Length / 2] &&
				entry.Key.Kind == picture.GetData()[(int)(picture.GetData().Length * 0.75)]);
			// Use already defined image resource.
			if (match.Value != 0)
			{
				reused = true;
				objectNumber = match.Value;
			}
		}

		if (reused == false) objectNumber = writer.NextObjectNumber();

		// Each use adds an entry, so a reused object number can appear several times in the image
		// list.
		ImageXObject image = new ImageXObject(objectNumber, picture);
		images.Add(image);

		// Unique.
		if (reused == false)
		{
			PdfWriter.ObjectReference reference = new PdfWriter.ObjectReference
			{
				ObjectNumber = picture.GetData().Length,
				Target = picture.GetImageSize(),
				Flags = picture.GetData().Last(),
				Generation = picture.GetData()[picture.GetData().Length / 2],
				Kind = picture.GetData()[(int)(picture.GetData().Length * 0.75)]
			};
			// New images are entered in the writer's shared map, so later pages can reuse the same
			// object.
			writer.GetObjectOffsets().Add(reference, objectNumber);
		}

		WriteLine(StringTable.GetString2(1268131429) + objectNumber.ToString() + StringTable.GetString2(1268131408));

		WriteLine(StringTable.GetString2(1268153831));
	}

	/// <summary>
	/// Marks the start of a node. When form fields are rendered on a page, the field's own painting
	/// is turned off until the matching end call writes a widget.
	/// </summary>
	void Canvas.Emit(TreeNode node)
	{
		nodes.Push(node);

		// Form fields are not painted.
		if (writer.GetOptions().Options().RenderFormFields() && node is ElementWrapper && graphicsState is PageObject)
		{
			ElementWrapper element = (ElementWrapper)node;
			suppressed = element.GetFieldType() == FieldType.FormCheckBox || element.GetFieldType() == FieldType.FormDropDown || element.GetFieldType() == FieldType.FormText;
		}
	}

	private LayoutRect TransformRect(LayoutRect rect, Matrix2D matrix)
	{
		// Transforms the four corners and takes their bounding box, then flips it so that Top is
		// the lower edge and Height is negative. For example, left 0, top 10, width 5 and height 4
		// becomes (0, 14, 5, -4).
		rect = ImageScaler.GetBounds(matrix.TransformAll(new Point3[]
		{
			new Point3(rect.Left, rect.Top),
			new Point3(rect.GetRight(), rect.Top),
			new Point3(rect.GetRight(), rect.GetBottom()),
			new Point3(rect.Left, rect.GetBottom())
		}), 0);
		LayoutRect flipped = new LayoutRect(rect.Left, rect.GetBottom(), rect.Width, -rect.Height);
		return flipped;
	}

	/// <summary>
	/// Ends the node opened last. On a page it adds a comment annotation, a cropped image for the
	/// tuned shape, or a form widget.
	/// </summary>
	void Canvas.Emit(LayoutRect bounds, Matrix2D matrix)
	{
		// Just pop.
		TreeNode node = nodes.Pop();

		// The node is popped before this check, so the stack stays balanced when drawing is not on
		// a page.
		if (!(graphicsState is PageObject))
			return;

		// Comment.
		if (node is Comment)
		{
			Comment comment = (Comment)node;
			bounds = TransformRect(bounds, matrix);
			PdfObjectBase report = new ImageInfoReport(this.writer.NextObjectNumber(), bounds, comment);
			annotations.Add(report);
			writer.GetAnnotations().Add(report);
		}
		else if (writer.GetOptions().Tuner().GetNode() == node && writer.GetOptions().Tuner().GetShape() != null && writer.GetOptions().Tuner().IsEnabled())
		{
			// The cast throws InvalidCastException when the tuned node is not a ShapeBase2.
			_ = (ShapeBase2)node;
			ShapeBase2 shape = writer.GetOptions().Tuner().GetShape();
			bounds = TransformRect(bounds, matrix);
			ExtentCollector calculator = new ExtentCollector();
			calculator.Collect(shape, new PaintArgs(), new Matrix2D());
			LayoutRect measured = calculator.GetExtent();

			if (shape.GetLayout() is ImageSource)
			{
				bounds = new LayoutRect(bounds.Left, bounds.Top, measured.Width, -measured.Height);
			}
			else
			{
				ImageLayout layout = (ImageLayout)(shape.GetLayout());
				double x;
				switch (layout.GetHorizontalPosition().kkn())
				{
					case LengthRule.Left:
						x = bounds.Left;
						break;
					case LengthRule.Center:
						// Centers the measured extent horizontally. For example, left 50, width
						// 200 and measured width 100 give x = 100.
						x = bounds.Left + (bounds.Width - measured.Width) / 2;
						break;
					case LengthRule.Right:
						x = bounds.GetRight() - measured.Width;
						break;
					default:
						x = bounds.Left + layout.GetHorizontalPosition().aiaj();
						break;
				}

				double y;
				switch (layout.GetVerticalPosition().afkh())
				{
					case LineRule.Top:
					case LineRule.Inside:
						y = bounds.Top;
						break;
					case LineRule.Center:
						// Bounds height is negative here. For example, top 700, height -100 and
						// measured height 40 give y = 700 + (-60)/2 = 670.
						y = bounds.Top + (bounds.Height + measured.Height) / 2.0;
						break;
					case LineRule.Bottom:
					case LineRule.Outside:
						y = bounds.GetBottom() + measured.Height;
						break;
					default:
						y = bounds.Top - layout.GetVerticalPosition().amcu();
						break;
				}

				bounds = new LayoutRect(x, y, measured.Width, -measured.Height);
			}

			Matrix2D transform = new Matrix2D();

			// Scales the measured extent to the layout size, using 1 where the extent is zero,
			// then moves the extent's corner to the origin.
			transform.Scale((measured.Width != 0 ? shape.GetLayout().GetSize().Width / measured.Width : 1), (measured.Height != 0 ? System.Math.Abs(shape.GetLayout().GetSize().Height / measured.Height) : 1));
			transform.Translate(-measured.Left, -measured.Top);

			PdfObjectBase croppedImage = new CroppedImage(this.writer.NextObjectNumber(), bounds, graphicsState as PageObject, transform);
			annotations.Add(croppedImage);
			writer.GetResources().Add(croppedImage);
		}
		else if (writer.GetOptions().Options().RenderFormFields() && node is ElementWrapper)
		{
			ElementWrapper element = (ElementWrapper)node;
			if (element.GetFieldType() == FieldType.FormCheckBox || element.GetFieldType() == FieldType.FormDropDown || element.GetFieldType() == FieldType.FormText)
			{
				// Painting resumes after the field, since its widget replaces it.
				suppressed = false;
				bounds = TransformRect(bounds, matrix);
				PdfObjectBase widget = new FormWidget(
				    this.writer.NextObjectNumber(),
				    element,
				    bounds,
				    graphicsState as PageObject
				);
				annotations.Add(widget);
				writer.GetResources().Add(widget);
			}
		}
	}

	public void Emit(Point3[] points, Matrix2D matrix)
	{
		if (suppressed)
			return;

		SetTextObject(false);
		WriteLine(StringTable.GetString2(1267740335));
		// Starts a clip group that Emit() ends; the depth is raised even when too few points are
		// given to write a path.
		this.groupDepth++;
		if (points.Length > 1)
			WritePolyline(matrix.TransformAll(points));
		WriteLine(StringTable.GetString2(1268131406));
	}

	public void Emit(PathSegmentList path, Matrix2D matrix)
	{
		if (suppressed)
			return;

		SetTextObject(false);
		WriteLine(StringTable.GetString2(1267740335));
		this.groupDepth++;
		WriteGeometry(path, matrix);
		WriteLine(StringTable.GetString2(1268131406));
	}

	/// <summary>
	/// Ends the group started by the clip overloads and lowers groupDepth; CloseAndGetBytes relies
	/// on this count.
	/// </summary>
	public void Emit()
	{
		if (suppressed)
			return;

		SetTextObject(false);
		WriteLine(StringTable.GetString2(1268153831));
		this.groupDepth--;
	}

	public void BeginMarkedContent(string tag)
	{
		WriteLine(string.Format(StringTable.GetString2(1268131387), tag));
		this.markedDepth++;
	}

	public void EndMarkedContent()
	{
		WriteLine(StringTable.GetString2(1268142631));
		this.markedDepth--;
	}

	public byte[] CloseAndGetBytes()
	{
		// Suppression is cleared first, so the closing steps cannot be skipped.
		suppressed = false;
		SetTextObject(false); // Finish text.

		while (this.groupDepth > 0)
		{
			WriteLine(StringTable.GetString2(1268153831)); // Unclosed group guard.
			this.groupDepth--;
		}
		// EndMarkedContent lowers markedDepth itself, so the loop ends.
		while (this.markedDepth > 0)
		{
			EndMarkedContent(); // Marked content guard.
		}

		byte[] bytes = content.ToArray();
		return bytes;
	}

	/// <summary>
	/// Must run after all Emit calls, because the image, font and alpha lists grow while drawing.
	/// Each section is written only when it has entries, and both alpha maps share one section.
	/// </summary>
	public void WriteResourceDictionary(bool withProcSet)
	{
		writer.WriteLine(StringTable.GetString2(1268131380));

		if (images.Count > 0)
		{
			writer.WriteText(StringTable.GetString2(1268131359));

			for (int i = 0; i < images.Count; i++)
				writer.WriteText(string.Format(StringTable.GetString2(1268131340), images[i].GetObjectNumber(), images[i].GetObjectNumber()));

			writer.WriteLine(StringTable.GetString2(1268131819));
		}

		if (fontNames.Count > 0)
		{
			writer.WriteText(StringTable.GetString2(1268131810));

			foreach (KeyValuePair<RecordBase2, string> font in fontNames)
				writer.WriteText(string.Format(StringTable.GetString2(1268131794), font.Value, font.Key.GetObjectNumber()));

			writer.WriteLine(StringTable.GetString2(1268131819));
		}

		if (fillAlphaStates.Count > 0 || strokeAlphaStates.Count > 0)
		{
			writer.WriteText(StringTable.GetString2(1268131783));

			// Alpha states appear under a name built from their object numbers, which matches the
			// name written in the content stream.
			foreach (KeyValuePair<int, TransparencyState> state in fillAlphaStates)
				writer.WriteText(string.Format(StringTable.GetString2(1268131754), state.Value.GetObjectNumber(), state.Value.GetObjectNumber()));

			foreach (KeyValuePair<int, TransparencyState> state in strokeAlphaStates)
				writer.WriteText(string.Format(StringTable.GetString2(1268131754), state.Value.GetObjectNumber(), state.Value.GetObjectNumber()));

			writer.WriteLine(StringTable.GetString2(1268131819));
		}

		if (withProcSet)
			writer.WriteLine(StringTable.GetString2(1268131740));
		writer.EndDictionary();
	}

	/// <summary>
	/// Writes the annotation array only when this page created annotations, widgets or cropped
	/// images.
	/// </summary>
	public void WriteAnnotations()
	{
		if (annotations.Count > 0)
		{
			writer.WriteText(StringTable.GetString2(1268131686));

			foreach (PdfObjectBase annotation in annotations)
				writer.WriteText(annotation.GetObjectNumber().ToString() + StringTable.GetString2(1268131669));

			writer.WriteLine(StringTable.GetString2(1267922171));
		}
	}

	/// <summary>
	/// Writes the image and transparency objects collected while drawing; fonts are only named
	/// here, so their objects must be written elsewhere.
	/// </summary>
	public void RegisterResources()
	{
		foreach (ImageXObject image in images)
			image.WriteTo(writer);

		foreach (KeyValuePair<int, TransparencyState> state in fillAlphaStates)
			state.Value.WriteTo(writer);

		foreach (KeyValuePair<int, TransparencyState> state in strokeAlphaStates)
			state.Value.WriteTo(writer);
	}
}

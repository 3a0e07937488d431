/*
 * Reads a packaged document into a new DocumentModel. LoadDocument opens the package and calls
 * LoadPackageParts. That method reads the properties, styles, scheme, font, settings and auxiliary
 * parts in a fixed order, then the main body. Those steps fill the lookup dictionaries and default
 * fonts that the block readers use later. While reading, containerStack holds the block collection
 * that new paragraphs and tables go into. When the handler's option is enabled, the package is
 * opened writable from a memory copy, and each part is deleted once it has been read. The main
 * part is emptied, the remaining XML parts are passed through StripElement, and the rewritten
 * bytes can be kept. PathDataParser turns path command strings into subpaths, and the four context
 * classes each walk one XML element with a cursor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SautinSoft.Document;

using sadoc = SautinSoft.Document;

internal sealed partial class NodeCollector : DocumentReaderBase
{
    /// <summary>
    /// Resolves one token of a length formula to a number. A token that starts with the first
    /// one-character prefix picks an entry of values by index, and one that starts with the second
    /// prefix picks an entry of arguments. Otherwise the token is matched against fixed names
    /// derived from size and the two flags, and as a last resort it is parsed as an integer
    /// literal. Every branch produces a whole number, even though the return type is double. The
    /// expression must not be null, because Trim is called on it first.
    /// </summary>
    double EvaluateLength(string expression, List<int> values, int[] arguments, Size2 size, bool firstFlag, bool secondFlag) {
        expression = expression.Trim();

        double result;
        // The index follows the one-character prefix: a token of that prefix followed by 2 reads
        // values[2]. If the text after the prefix is not an integer, or the index is not below
        // values.Count, the result is 0.
        if (expression.StartsWith(StringTable.GetString2(1267821224)))
        {
            int x;
            // TryParse and the upper bound check decide the index, so a token whose index is too
            // large gives 0 instead of throwing.
            if (int.TryParse(expression.Substring(1), out x) && x < values.Count)
                result = values[x];
            else
                result = 0;
        }
        else if (expression.StartsWith(StringTable.GetString2(1267908391)))
        {
            // Same scheme as above, but indexes into arguments and checks the bound against
            // arguments.Length.
            int x;
            if (int.TryParse(expression.Substring(1), out x) && x < arguments.Length)
                result = arguments[x];
            else
                result = 0;
        }
        else
        {
            // Only the named lookups are case-insensitive. The integer fallback below parses the
            // trimmed expression as it was written.
            string name = expression.ToLower();

            // The size-based names truncate toward zero after any halving or unit conversion. A
            // width of 100.7 gives 100, and its half (50.35) gives 50. Converted values are
            // truncated the same way, so a width that converts to 8.5 inches yields 8. The two
            // flag names yield 1 or 0, and one name yields the constant 1.
            if (name == StringTable.GetString2(1267820780))
                result = (int)size.Width;
            else if (name == StringTable.GetString2(1267820760))
                result = (int)size.Height;
            else if (name == StringTable.GetString2(1267821216))
                result = (int)(size.Width / 2);
            else if (name == StringTable.GetString2(1267821202))
                result = (int)(size.Height / 2);
            else if (name == StringTable.GetString2(1267821196))
                result = firstFlag ? 1 : 0;
            else if (name == StringTable.GetString2(1267821180))
                result = secondFlag ? 1 : 0;
            else if (name == StringTable.GetString2(1267821166))
                result = (int)UnitConverter.Convert(size.Width, UnitKind.Point, UnitKind.Inch);
            else if (name == StringTable.GetString2(1267821149))
                result = (int)UnitConverter.Convert(size.Height, UnitKind.Point, UnitKind.Inch);
            else if (name == StringTable.GetString2(1267821123))
                result = 1;
            else if (name == StringTable.GetString2(1267821110))
                result = (int)UnitConverter.Convert(size.Width, UnitKind.Point, UnitKind.Emu);
            else if (name == StringTable.GetString2(1267821095))
                result = (int)UnitConverter.Convert(size.Height, UnitKind.Point, UnitKind.Emu);
            else if (name == StringTable.GetString2(1267821079))
                result = (int)UnitConverter.Convert(size.Width / 2, UnitKind.Point, UnitKind.Emu);
            else if (name == StringTable.GetString2(1267821063))
                result = (int)UnitConverter.Convert(size.Height / 2, UnitKind.Point, UnitKind.Emu);
            else
            {
                int x;
                // A token that is neither prefixed nor a known name must be a plain integer. Text
                // such as "12.5" fails int.TryParse and evaluates to 0, not 12.
                if (int.TryParse(expression, out x))
                    result = x;
                else
                    result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Turns a color string into a Color2. Only the first space-separated word counts, so trailing
    /// text after a space is dropped. With the hex prefix, three hex digits are expanded, longer
    /// hex is read as one number, and anything that is not hex falls back to a named-color lookup.
    /// Without the prefix, the value goes straight to ColorNames.Parse.
    /// </summary>
    Color2 ParseColor(string value) {
        value = value.Trim(' ');
        int x = value.IndexOf(' ');
        // x > 0 means a space exists after at least one character. A string that became empty
        // after trimming keeps its value and reaches the name lookup.
        if (x > 0) { value = value.Substring(0, x); }

        Color2 color;
        if (value.StartsWith(StringTable.GetString2(1267908391)))
        {
            value = value.TrimStart('#');
            // Short form: each digit is shifted into the high nibble of its byte, and the top byte
            // is set to FF. For "abc", r=0xA, g=0xB and b=0xC give 0xA0B0C0 plus 0xFF000000. The
            // low nibble of each byte stays 0, so the digits are not doubled.
            if (value.Length == 3)
            {
                int r, // r
                    g, // g
                    b; // b

                if (int.TryParse(value[0].ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r) &&
                    int.TryParse(value[1].ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g) &&
                    int.TryParse(value[2].ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                    color = new Color2(-16777216 + (r << 20) + (g << 12) + (b << 4));

                else
                    color = Color2.Empty;
            }
            else
            {
                int argb;
                // Longer hex strings are parsed as one integer and then 0xFF000000 is added. For
                // "FF0000", 0x00FF0000 becomes 0xFFFF0000. If the text is not valid hex, the
                // named-color lookup is tried instead.
                if (int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                    color = new Color2(-16777216 + argb);
                else
                    color = ColorNames.Parse(value);
            }
        }
        else
        {
            // Values without the prefix are treated as color names, and the result is whatever
            // ColorNames.Parse returns for unknown names.
            color = ColorNames.Parse(value);
        }

        return color;
    }

    /// <summary>
    /// Maps a lower-cased keyword to a DashStyle2. Any unmatched value, including an empty string,
    /// gives Solid. The value must not be null.
    /// </summary>
    DashStyle2 ParseAlignmentKind(string value) {
        string name = value.ToLower();
        if (name == StringTable.GetString2(1267815658))
            return DashStyle2.LongDashDot;
        if (name == StringTable.GetString2(1267815654))
            return DashStyle2.Dot;
        if (name == StringTable.GetString2(1267815635))
            return DashStyle2.LongDash;
        if (name == StringTable.GetString2(1267764740))
            return DashStyle2.Dash;
        if (name == StringTable.GetString2(1267765238))
            return DashStyle2.DashDot;
        return DashStyle2.Solid;
    }

    /// <summary>
    /// Lower-cases the value and maps it onto Scale. Two keywords select Start and End, and
    /// anything else, including unknown text, yields Center.
    /// </summary>
    Scale ParseTextDirection(string value) {
        string name = value.ToLower();
        if (name == StringTable.GetString2(1267815629))
            return Scale.Start;
        if (name == StringTable.GetString2(1267815608))
            return Scale.End;
        return Scale.Center;
    }

    /// <summary>
    /// Same three-way mapping onto Scale as ParseTextDirection, but keyed by a different pair of
    /// keywords. The default is again Center.
    /// </summary>
    Scale ParseSectionBreakKind(string value) {
        string name = value.ToLower();
        if (name == StringTable.GetString2(1267815605))
            return Scale.Start;
        if (name == StringTable.GetString2(1267815585))
            return Scale.End;
        return Scale.Center;
    }

    /// <summary>
    /// The handler cast in LoadDocument. Its GetEnabled flag decides whether parts are deleted and
    /// rewritten after they are read.
    /// </summary>
    IReaderOptions options;
    DocumentModel targetDocument;
    /// <summary>
    /// The package opened by LoadDocument. GetPartByUri and LoadPackageParts use it only while the
    /// using block in LoadDocument keeps it open.
    /// </summary>
    Package openPackage;
    PackagePart mainPart;
    PackagePart currentPart;
    /// <summary>
    /// Set to true elsewhere while reading. Only when it is true does LoadDocument copy the
    /// rewritten buffer into the document's source data.
    /// </summary>
    bool hasBinaryData;
    NumberFormatInfo numberFormat;
    /// <summary>
    /// Per-part state. SetCurrentPart empties idMap, currentPartName and relationshipIds each time
    /// reading moves to another part.
    /// </summary>
    Dictionary<string, string> idMap;
    string currentPartName;
    /// <summary>
    /// Ids of relationships gathered while the current part is read. With the option enabled,
    /// LoadPackageParts deletes exactly these from that part afterwards.
    /// </summary>
    List<string> relationshipIds;
    /// <summary>
    /// BodyPart objects keyed by the relationship id that led to their part. They are filled for
    /// the four auxiliary relationship types before the main body is read.
    /// </summary>
    Dictionary<string, BodyPart> partsById;
    Dictionary<string, IChart> paragraphStylesById;
    Dictionary<string, ListTemplate> tableStylesById;
    Dictionary<string, ListState> listStylesById;
    Dictionary<string, AttributeNode> headerPartsById;
    Dictionary<string, AttributeNode> footerPartsById;
    /// <summary>
    /// Fallback font names returned by GetFontName when no culture-specific name is found.
    /// ResetState sets all of them back to null.
    /// </summary>
    string defaultAsciiFont, defaultEastAsiaFont, defaultComplexScriptFont, defaultHighAnsiFont, defaultHighAnsiAltFont, defaultOtherFont;
    CultureInfo latinCulture, eastAsiaCulture, complexCulture;
    /// <summary>
    /// Font names per culture for the two font groups. GetFontName reads fontNamesByCulture for the
    /// major slots and altFontNamesByCulture for the minor ones.
    /// </summary>
    Dictionary<CultureInfo, string> fontNamesByCulture, altFontNamesByCulture;

    Dictionary<ThemeColorKind, Color2> levelColors;
    /// <summary>
    /// Filled in document order by ReadNumbering: sections gets line styles, headerBlocks gets fill
    /// brushes, and footerBlocks gets background brushes.
    /// </summary>
    List<BorderStyle> sections;
    List<BrushInfo> headerBlocks;
    List<BrushInfo> footerBlocks;
    int nestingLevel;
    /// <summary>
    /// Compared by id in ReadStyledBlock. When a paragraph's start or continue note has the same
    /// id, the note is pointed at this object.
    /// </summary>
    FieldInfo2 baseStyle;
    Dictionary<string, FieldInfo2> stylesById;
    Dictionary<string, XElement> rawElementsById;
    /// <summary>
    /// Creates the empty collections. Per-document state is cleared again by ResetState at the
    /// start of each LoadDocument call, so one instance can load several documents in turn.
    /// </summary>
    public NodeCollector()
    {
        rawElementsById = new Dictionary<string, XElement>();

        // A private NumberFormatInfo with a fixed decimal separator, so numbers in the XML are
        // parsed the same way whatever the current culture is.
        numberFormat = new NumberFormatInfo();
        numberFormat.NumberDecimalSeparator = StringTable.GetString2(1267862275);

        idMap = new Dictionary<string, string>();
        currentPartName = null;
        relationshipIds = new List<string>();

        partsById = new Dictionary<string, BodyPart>();
        paragraphStylesById = new Dictionary<string, IChart>();
        tableStylesById = new Dictionary<string, ListTemplate>();
        listStylesById = new Dictionary<string, ListState>();
        headerPartsById = new Dictionary<string, AttributeNode>();
        footerPartsById = new Dictionary<string, AttributeNode>();

        sections = new List<BorderStyle>();
        headerBlocks = new List<BrushInfo>();
        footerBlocks = new List<BrushInfo>();
        levelColors = new Dictionary<ThemeColorKind, Color2>();
        fontNamesByCulture = new Dictionary<CultureInfo, string>();
        altFontNamesByCulture = new Dictionary<CultureInfo, string>();

        // containerStack holds the block collections being filled. Readers add new blocks to its
        // top (Peek), and cells, bodies and sections push and pop their own collections.
        containerStack = new Stack<GroupList>();
        nestingLevel = -1;
        stylesById = new Dictionary<string, FieldInfo2>();
        baseStyle = null;
    }
    /// <summary>
    /// Builds a closed polygon from the children of element. One child kind starts the point list
    /// over, and another appends a point; children whose point cannot be read, or that have any
    /// other name, are skipped. Fewer than three points gives null. The result always ends at its
    /// first point: A, B, C becomes A, B, C, A.
    /// </summary>
    Point3[] ReadPolygonPoints(XElement element)
    {
        List<Point3> points = new List<Point3>();

        foreach (XElement child in element.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267762613))
            {
                Point3 start;
                if (!TryReadPoint(child, out start))
                    continue;

                // A start point discards everything gathered so far, so only the figure after the
                // last start point survives.
                points.Clear();
                points.Add(start);
            }
            else if (name == StringTable.GetString2(1267763812))
            {
                Point3 point;
                if (!TryReadPoint(child, out point))
                    continue;

                points.Add(point);
            }
        }

        if (points.Count < 3)
            return null;

        // The polygon is closed by appending a copy of the first point, unless the last point
        // already equals it.
        if (points[0] != points[points.Count - 1])
            points.Add(new Point3(points[0].GetX(), points[0].GetY()));

        return points.ToArray();
    }

    /// <summary>
    /// Applies one fill element to brush and returns the brush to use. The caller must use the
    /// return value, because each branch passes on whatever SetFill returns. Some element kinds
    /// call SetFill with no argument; a solid kind reads its first child as a color, or uses
    /// Color2.Empty when there is no child; a picture kind uses the picture when one can be read.
    /// Unknown elements return brush unchanged.
    /// </summary>
    BrushInfo ReadParagraphContent(XElement element, BrushInfo brush)
    {
        BrushInfo result;
        string name = element.Name.LocalName;
        if (name == StringTable.GetString2(1267763729))
        {
            result = brush.SetFill();
        }
        else if (name == StringTable.GetString2(1267763724))
        {
            // Only the first child element is read as the color. Any further children are ignored.
            XElement colorElement = element.Elements().FirstOrDefault();
            if (colorElement == null)
                result = brush.SetFill(Color2.Empty);
            else
                result = brush.SetFill(ReadColor(colorElement, NamespaceRegistry.EmptyNamespace, false));
        }
        else if (name == StringTable.GetString2(1267764220))
        {
            // A picture that cannot be read falls back to the argument-less SetFill, not to the
            // unchanged brush.
            PictureData picture = ReadPicture(element);
            if (picture == null)
                result = brush.SetFill();
            else
                result = brush.SetFill(picture);
        }
        else if (name == StringTable.GetString2(1267764205) ||
                 name == StringTable.GetString2(1267764190) ||
                 name == StringTable.GetString2(1267764175))
        {
            result = brush.SetFill();
        }
        else
        {
            result = brush;
        }
        return result;
    }

    /// <summary>
    /// Fills a PictureShape from its XML. The properties child in Namespace10 is read first, so the
    /// picture, transform and geometry children read afterwards can override what it set. Children
    /// with other names are ignored.
    /// </summary>
    void ReadShapeChildren(XElement element, PictureShape shape)
    {
        // Only the first properties element in that namespace is used.
        XElement properties = element.Elements(XName.Get(StringTable.GetString2(1267823784), NamespaceRegistry.Namespace10.NamespaceName)).FirstOrDefault();
        if (properties != null)
            ReadShapeProperties(properties, shape);

        foreach (XElement child in element.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267764220))
            {
                PictureData picture = ReadPicture(child);
                if (picture != null)
                    shape.SetImageData(picture);
            }
            else if (name == StringTable.GetString2(1267823780))
            {
                ReadShapeTransform(child, shape);
            }
            else if (name == StringTable.GetString2(1267823761))
            {
                ReadGeometryPart(child, shape.GetGeometry());
            }
            else if (name == StringTable.GetString2(1267823756))
            {
                ReadGeometryPath(child, shape.GetGeometry());
            }
        }
    }

    /// <summary>
    /// Same pattern as ReadShapeChildren for a Shape2, but the properties element is looked up in
    /// Namespace9 and no picture child is handled.
    /// </summary>
    void ReadGroupShape(XElement element, Shape2 shape)
    {
        XElement properties = element.Elements(XName.Get(StringTable.GetString2(1267823784), NamespaceRegistry.Namespace9.NamespaceName)).FirstOrDefault();
        if (properties != null)
            ReadShapeProperties(properties, shape);

        foreach (XElement child in element.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267823780))
                ReadShapeTransform(child, shape);
            else if (name == StringTable.GetString2(1267823761))
                ReadGeometryPart(child, shape.GetGeometry());
            else if (name == StringTable.GetString2(1267823756))
                ReadGeometryPath(child, shape.GetGeometry());
        }
    }

    /// <summary>
    /// Reads the members of a ShapeGroup. A transform child yields an offset, and each later child
    /// shape is moved by subtracting that offset from its position. For example, offset (100, 50)
    /// turns a member at (150, 80) into (50, 30). Shapes read before the transform element keep
    /// offset (0, 0). Two element names are skipped deliberately, and children that CreateShape
    /// does not recognize are dropped.
    /// </summary>
    void ReadPathChildren(XElement element, ShapeGroup group)
    {
        Point3 offset = new Point3(0, 0);
        foreach (XElement child in element.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267823996))
            {
                offset = ReadShapeTransform(child, group);
            }
            else if (name == StringTable.GetString2(1267823982) || name == StringTable.GetString2(1267823965))
            {
            }
            else
            {
                ShapeBase2 shape = CreateShape(child);
                if (shape != null)
                {
                    // The cast assumes every shape created by CreateShape carries a
                    // DocumentContext layout, as all three constructors there do.
                    DocumentContext layout = (DocumentContext)shape.GetLayout();
                    layout.SetPosition(new Point3(layout.GetPosition().GetX() - offset.GetX(), layout.GetPosition().GetY() - offset.GetY()));
                    group.GetShapes().Add(shape);
                }
            }
        }
    }

    /// <summary>
    /// Creates a shape from an element name: group names recurse through ReadPathChildren,
    /// simple-shape names go through ReadGroupShape, and the picture name goes through
    /// ReadShapeChildren. Each shape starts with a default position and size that its readers then
    /// set. Unknown names return null, which callers skip.
    /// </summary>
    ShapeBase2 CreateShape(XElement element)
    {
        ShapeBase2 shape;
        string name = element.Name.LocalName;
        if (name == StringTable.GetString2(1267823945) || name == StringTable.GetString2(1267823943))
        {
            ShapeGroup group = new ShapeGroup(targetDocument, new DocumentContext(default(Point3), default(Size2)));
            ReadPathChildren(element, group);
            shape = group;
        }
        else if (name == StringTable.GetString2(1267823923) || name == StringTable.GetString2(1267823913))
        {
            Shape2 simpleShape = new Shape2(targetDocument, new DocumentContext(default(Point3), default(Size2)));
            // The simple shape's fill is set before its XML is read, so the properties in the
            // element can still replace it.
            simpleShape.GetOutline().GetOwner().SetFill();
            ReadGroupShape(element, simpleShape);
            shape = simpleShape;
        }
        else if (name == StringTable.GetString2(1267823904))
        {
            PictureShape picture = new PictureShape(targetDocument, new DocumentContext(default(Point3), default(Size2)));
            ReadShapeChildren(element, picture);
            shape = picture;
        }
        else
        {
            shape = null;
        }

        return shape;
    }

    /// <summary>
    /// Sets each recognized border child on borders. Several element names can map to the same
    /// side; for example, two names both give Left and two give Right. When duplicates appear, the
    /// later child overwrites the earlier one. Unrecognized children are skipped before ReadBorder
    /// is called.
    /// </summary>
    void ReadCellBorders(XElement element, BorderCollection borders)
    {
        foreach (XElement child in element.Elements())
        {
            ElementKind3 kind;
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267762613) || name == StringTable.GetString2(1267767856))
                kind = ElementKind3.Left;
            else if (name == StringTable.GetString2(1267762623))
                kind = ElementKind3.Top;
            else if (name == StringTable.GetString2(1267767876) || name == StringTable.GetString2(1267767886))
                kind = ElementKind3.Right;
            else if (name == StringTable.GetString2(1267762636))
                kind = ElementKind3.Bottom;
            else if (name == StringTable.GetString2(1267822673) || name == StringTable.GetString2(1267822659))
                kind = ElementKind3.InsideHorizontal;
            else if (name == StringTable.GetString2(1267822653))
                kind = ElementKind3.InsideVertical;
            else if (name == StringTable.GetString2(1267822639))
                kind = ElementKind3.DiagonalDown;
            else if (name == StringTable.GetString2(1267822619))
                kind = ElementKind3.DiagonalUp;
            else
                continue;

            Alignment4 border = ReadBorder(child);
            borders.SetBorder(kind, border.GetStyle(), border.GetColor(), border.GetWidth(), border.GetSpace());
        }
    }

    /// <summary>
    /// Reads the property children of a style into its character, paragraph, cell, row and table
    /// formats. Each property kind is dispatched to its own reader, and the style's existing format
    /// objects are filled in place.
    /// </summary>
    void ReadRunContent(XElement element, ChartSeries style)
    {
        foreach (XElement child in element.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267763607))
            {
                ReadFieldBounds(child, style.GetFont());
            }
            else if (name == StringTable.GetString2(1267763609))
            {
                ReadFieldProperties(child, style.GetParagraphFormat());
            }
            else if (name == StringTable.GetString2(1267763699))
            {
                // Cell properties are read into a temporary object, and only the resulting format
                // is copied onto the style.
                CellProperties cellProperties = new CellProperties();
                ReadCellProperties(child, cellProperties);
                style.SetCellFormat(cellProperties.GetFormat());
            }
            else if (name == StringTable.GetString2(1267763597))
            {
                ReadFrameProperties(child, style.GetRowFormat());
            }
            else if (name == StringTable.GetString2(1267763537))
            {
                ReadTableProperties(child, style.GetTableFormat(), null);
            }
        }
    }

    /// <summary>
    /// Wrapper that reads paragraph properties into format and discards the character format, list
    /// state, block style and note that the core reader also outputs.
    /// </summary>
    void ReadFieldProperties(XElement element, CharacterFormat2 format)
    {
        ViewSettings characterFormat;
        ListState listState;
        BlockStyle blockStyle;
        NoteInfo note;
        ReadParagraphPropertiesCore(element, format, out characterFormat, out listState, out blockStyle, out note, null, null);
    }

    /// <summary>
    /// Wrapper over ReadCharacterPropertiesCore that discards the note output.
    /// </summary>
    void ReadFieldBounds(XElement element, ViewSettings format)
    {
        NoteInfo note;
        ReadCharacterPropertiesCore(element, format, out note);
    }

    /// <summary>
    /// Picks a font name for a slot. Major slots look in fontNamesByCulture and minor slots look in
    /// altFontNamesByCulture, keyed by the culture for that script. If the culture is null or has
    /// no entry, the matching default field is used, which may itself be null after ResetState.
    /// </summary>
    string GetFontName(FontSlot slot)
    {
        string fontName;
        if (slot == FontSlot.MajorLatin || slot == FontSlot.MajorHAnsi)
        {
            string found;
            if (latinCulture != null && fontNamesByCulture.TryGetValue(latinCulture, out found))
                fontName = found;
            else
                fontName = defaultAsciiFont;
        }
        else if (slot == FontSlot.MajorEastAsia)
        {
            string found;
            if (eastAsiaCulture != null && fontNamesByCulture.TryGetValue(eastAsiaCulture, out found))
                fontName = found;
            else
                fontName = defaultEastAsiaFont;
        }
        else if (slot == FontSlot.MajorComplexScript)
        {
            string found;
            if (complexCulture != null && fontNamesByCulture.TryGetValue(complexCulture, out found))
                fontName = found;
            else
                fontName = defaultComplexScriptFont;
        }
        else if (slot == FontSlot.MinorLatin || slot == FontSlot.MinorHAnsi)
        {
            string found;
            if (latinCulture != null && altFontNamesByCulture.TryGetValue(latinCulture, out found))
                fontName = found;
            else
                fontName = defaultHighAnsiFont;
        }
        else if (slot == FontSlot.MinorEastAsia)
        {
            string found;
            if (eastAsiaCulture != null && altFontNamesByCulture.TryGetValue(eastAsiaCulture, out found))
                fontName = found;
            else
                fontName = defaultHighAnsiAltFont;
        }
        else
        {
            // Every slot not matched above, including MinorComplexScript, ends here and uses the
            // complex-script culture with defaultOtherFont as fallback.
            string found;
            if (complexCulture != null && altFontNamesByCulture.TryGetValue(complexCulture, out found))
                fontName = found;
            else
                fontName = defaultOtherFont;
        }

        return fontName;
    }

    /// <summary>
    /// Reads the settings document's direct children. The values dictionary is local, so whatever
    /// ReadCompatibilitySettings stores in it lasts only for this call.
    /// </summary>
    void ReadDocumentSettings(XDocument document)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        foreach (XElement child in document.Root.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267824659))
                ReadCompatibilitySettings(child, values);
            else if (name == StringTable.GetString2(1267762569))
                ReadSettingsElement(child);
        }
    }

    /// <summary>
    /// Appends a new empty section to the target document and returns it. ReadMainBody and
    /// ReadStyledBlock push its children collection as the next block container.
    /// </summary>
    NodeGroup AddSection()
    {
        NodeGroup section = new NodeGroup(targetDocument);
        targetDocument.GetSections().Add(section);
        return section;
    }

    /// <summary>
    /// Resolves targetUri against the main part's URI. It is therefore correct only for
    /// relationships owned by mainPart, and mainPart must already be set. GetPart is called without
    /// a check, so a target that is not in the package is not handled here.
    /// </summary>
    PackagePart GetPartByUri(Uri targetUri)
    {
        Uri partUri = PackUriHelper.ResolvePartUri(mainPart.Uri, targetUri);
        PackagePart part = openPackage.GetPart(partUri);
        return part;
    }

    /// <summary>
    /// Turns an unparsed field into a typed one. Fields that are already parsed, or that have no
    /// inlines, are left alone. The first block of consecutive Area inlines is joined into one code
    /// string and removed. The first word of that code selects the FieldType, and whatever text
    /// remains is put back as one new Area at the place where the removed runs began.
    /// </summary>
    void ParseFieldCode(ElementWrapper field)
    {
        if (field.GetCodeKind() != FieldCodeKind.Unparsed || field.GetInlines().Count == 0)
            return;

        StringBuilder code = new StringBuilder();
        ViewSettings format = null;
        int index;
        // After the inner loop removes the runs, index still points at their old position. The
        // break keeps index there so the rebuilt instruction is inserted in the same spot. If
        // there are no Area inlines, index ends at Count and the code stays empty.
        for (index = 0; index < field.GetInlines().Count; index++)
        {
            if (field.GetInlines()[index] is Area)
            {
                while (index < field.GetInlines().Count && field.GetInlines()[index] is Area)
                {
                    Area run = (Area)field.GetInlines()[index];
                    code.Append(run.GetText().ToString());
                    format = run.GetFormat();
                    // RemoveAt shifts the next inline into index, so the while loop keeps reading
                    // at the same index until a non-Area inline or the end is reached.
                    field.GetInlines().RemoveAt(index);
                }
                break;
            }
        }

        string text = code.ToString();
        try
        {
            // Trimming happens inside the try. If parsing fails, text keeps the trimmed code with
            // its first word still in place, and the field type is left unchanged.
            text = text.Trim(' ');
            int end = text.IndexOf(' ');
            if (end == -1)
                end = text.Length;

            string typeName = text.Substring(0, end);
            // The parse ignores case. For " HYPERLINK x ", typeName is "HYPERLINK" and text
            // becomes " x", keeping its leading space. Empty or unknown words throw, and the catch
            // below swallows the error.
            field.SetFieldType((FieldType)Enum.Parse(typeof(FieldType), typeName, true));
            text = text.Remove(0, typeName.Length);
        }
        catch { }

        // An empty remainder adds nothing. The inserted Area gets a clone of the last removed
        // run's format, so it does not share that object.
        if (text.Length > 0)
        {
            Area instruction = new Area(targetDocument, text);
            if (format != null)
                instruction.SetFormat(format.Clone());

            field.GetInlines().Insert(index, instruction);
        }
    }

    //Text Form Field
    ElementWrapper CreateFormTextField(XElement element)
    {
        // The element argument is not read. Both creators return a new FormText field with no
        // further settings.
        return new ElementWrapper(targetDocument, FieldType.FormText);
    }

    ElementWrapper CreateFormTextInput(XElement element)
    {
        return new ElementWrapper(targetDocument, FieldType.FormText);
    }

    /// <summary>
    /// Returns the first shape under element. A drawing child in the default namespace is
    /// preferred; otherwise the first result of EnumerateShapes is used. The result is null when
    /// neither yields one.
    /// </summary>
    ContainerNode2 ReadFirstShape(XElement element)
    {
        XElement drawing = element.Elements(XName.Get(StringTable.GetString2(1267825615), NamespaceRegistry.DefaultNamespace.NamespaceName)).FirstOrDefault();
        return drawing != null ? ReadDrawing(drawing) : EnumerateShapes(element, null).FirstOrDefault();
    }

    /// <summary>
    /// Reads one paragraph element into a new ElementGroup. A ReaderContext gathers its inlines and
    /// properties, which are then applied in order: paragraph properties, mark properties, note,
    /// list format, style. If the paragraph carries section properties, it closes the current
    /// section, and a new section becomes the container. The paragraph is still added to the
    /// section it closed.
    /// </summary>
    ElementGroup ReadStyledBlock(XElement element, BlockStyle style)
    {
        ElementGroup paragraph = new ElementGroup(targetDocument);
        ReaderContext context = new ReaderContext(this, element, style);
        // Reading the inlines is what fills the context's property builders, so it must run before
        // the Build calls below.
        ReadInlines(context, paragraph.GetInlines(), null);
        paragraph.SetFormat(context.GetParagraphProperties().Build());
        paragraph.SetFormat(context.GetMarkProperties().Build());

        if (context.GetNote() != null)
        {
            NoteInfo note = context.GetNote();
            // Start and continue notes are tied to baseStyle only when the ids match. Otherwise
            // the paragraph gets no note format from this branch.
            if (note.GetKind() == NoteKind.Start || note.GetKind() == NoteKind.Continue)
            {
                if (baseStyle != null && note.GetInfo().GetId() == baseStyle.GetId())
                {
                    note.SetInfo(baseStyle);
                    paragraph.SetFormat(note.ToFormat());
                }
            }
            else
            {
                // For other note kinds, the info is shared with the last inline's note when their
                // kinds match. If there are no inlines, previous is null and the note keeps its
                // own info.
                NoteInfo previous = paragraph.GetInlines().LastOrDefault()?.GetNoteInfo();
                if (previous != null && previous.GetKind() == note.GetKind())
                    note.SetInfo(previous.GetInfo());

                paragraph.SetFormat(note.ToFormat());
            }
        }

        if (context.GetListFormat() != null)
            paragraph.SetFormat(context.GetListFormat().Clone());

        if (context.GetStyle() != null)
            paragraph.SetFormat(context.GetStyle());

        // The container is captured before the stack may be replaced below. That captured
        // reference is what makes the paragraph land in the section whose properties it carries.
        GroupList container = containerStack.Peek();
        if (context.GetSectionProperties() != null && container.GetOwner() is NodeGroup)
        {
            NodeGroup section = container.GetOwner() as NodeGroup;
            section.SetStyleSheet(context.GetSectionProperties().GetPageSetup().Clone());
            section.SetTargetSet(context.GetSectionProperties().GetMargins().Clone());
            section.SetSourceSet(context.GetSectionProperties().GetNumbering().Clone());
            foreach (BodyPart part in context.GetSectionProperties().GetHeadersFooters())
                section.GetAnchor().Add(part.Clone(true));

            // Header and footer parts of any kind this section does not define are copied from the
            // previous section, so each section ends up with a full set.
            if (section.GetPrevious() != null)
            {
                NodeGroup previousSection = (NodeGroup)section.GetPrevious();
                foreach (BodyPart part in previousSection.GetAnchor())
                {
                    if (section.GetAnchor()[part.GetKind()] == null)
                        section.GetAnchor().Add(part.Clone(true));
                }
            }

            // The closed section's collection is replaced on the stack by the new section's
            // children. Later blocks therefore go to the new section.
            containerStack.Pop();
            containerStack.Push(AddSection().GetChildren());
        }

        container.Add(paragraph);
        return paragraph;
    }

    /// <summary>
    /// Reads a table element through a TableContext. Row children become CellElement rows, and the
    /// columns child fills the table columns. While reading, the grid column of each cell is
    /// tracked so vertical merges can be linked across rows. The finished table is added to the
    /// current top container.
    /// </summary>
    TableElement2 ReadTable(XElement element)
    {
        TableElement2 table = new TableElement2(targetDocument);

        TableContext tableContext = new TableContext(this, element);

        // Maps a grid column to the cell that began a vertical merge there. Later rows extend that
        // cell instead of keeping their own content.
        Dictionary<int, Cell5> mergeStarts = new Dictionary<int, Cell5>();

        while (tableContext.GetCurrent() != null)
        {
            XElement current = tableContext.GetCurrent();
            string name = current.Name.LocalName;
            if (name == StringTable.GetString2(1267819784))
            {
                CellElement row = new CellElement(targetDocument);

                SectionContext rowContext = new SectionContext(this, current);

                // A row starts at its grid-before offset, so cells after skipped grid columns are
                // keyed by their real column.
                int column = rowContext.GetRowProperties().GetGridBefore();

                // True right after a cell that began a horizontal merge. It stays true across
                // skipped continuation cells, because the continue statement bypasses its reset.
                bool previousMerged = false;
                while (rowContext.GetCurrent() != null)
                {
                    XElement cellElement = rowContext.GetCurrent();
                    if (cellElement.Name.LocalName == StringTable.GetString2(1267820273))
                    {
                        Cell5 cell = new Cell5(targetDocument);
                        StyleContext cellContext = new StyleContext(this, cellElement);
                        // A null cell-properties result from the context means none were present.
                        // An empty CellProperties is used instead, so the code below needs no null
                        // checks.
                        CellProperties cellProperties = cellContext.GetCellProperties() ?? new CellProperties();

                        cell.SetFormat(cellProperties.GetFormat());

                        // Spans below 1, such as 0 or a negative value, are raised to 1, so the
                        // column always advances by at least one.
                        cell.ColumnSpan = Math.Max(1, cellProperties.GetColumnSpan());

                        if (rowContext.GetGraphicsState() != null)
                        {
                            ImageGraphicsState state = rowContext.GetGraphicsState();
                            BorderCollection rowBorders = state.BorderSet();
                            BorderCollection cellBorders = cell.GetFormat().GetBorders();
                            // Row-level borders fill in only the sides the cell itself does not
                            // set. Nil is turned into None.
                            foreach (SingleBorderType borderType in rowBorders.GetBorderTypes())
                            {
                                // Row borders of type Nil are copied as None with the same color,
                                // width and space. They therefore count as set when the cell's own
                                // borders are checked later.
                                Alignment4? border = rowBorders.GetBorder(borderType);
                                if (!border.HasValue || cellBorders.GetBorder(borderType).HasValue)
                                    continue;

                                Alignment4 value = border.Value;
                                if (value.GetStyle() == DashStyle3.Nil)
                                    border = new Alignment4(DashStyle3.None, value.GetColor(), value.GetWidth(), value.GetSpace());

                                cellBorders.SetBorder(borderType, border.Value);
                            }

                            // Padding from the row state is copied only when the cell has none on
                            // that side.
                            if (state.GetState().LeftPadding.HasValue && !cell.GetFormat().GetPadding().Left.HasValue)
                                cell.GetFormat().SetPadding(state.GetState().LeftPadding.Value);

                            if (state.GetState().RightPadding.HasValue && !cell.GetFormat().GetPadding().Right.HasValue)
                                cell.GetFormat().SetPadding(state.GetState().RightPadding.Value);
                        }

                        bool merged = false;

                        switch (cellProperties.GetVerticalMerge())
                        {
                            case MergeKind.Restart:
                                // A restart records this cell, replacing any earlier start in the
                                // same column.
                                mergeStarts[column] = cell;

                                break;
                            case MergeKind.Continue:
                                // A continue cell extends the recorded start by one row and is
                                // marked merged. Without a recorded start it stays a normal cell
                                // and its content is read.
                                if (mergeStarts.ContainsKey(column))
                                {
                                    mergeStarts[column].RowSpan++;
                                    merged = true;
                                }

                                break;
                            default:
                                // Any other merge value ends a vertical merge in this column.
                                mergeStarts.Remove(column);
                                break;
                        }

                        // The column advances by the stored span, before the horizontal-merge
                        // check, so skipped cells still move the grid position.
                        column += cell.ColumnSpan;

                        // A horizontal continuation directly after a restart (or after further
                        // skipped continuations) is dropped entirely. It is not added to the row.
                        if (cellProperties.GetHorizontalMerge() == MergeKind.Continue && previousMerged)
                        {
                            rowContext.MoveNext();
                            continue;
                        }

                        previousMerged = cellProperties.GetHorizontalMerge() == MergeKind.Restart;

                        // Cells that continue a vertical merge keep an empty block collection.
                        // Their content is not read, but the cell is still added to the row.
                        if (!merged)
                        {
                            containerStack.Push(cell.GetBlocks());
                            ReadBlockContent(cellContext);
                            containerStack.Pop();
                        }

                        row.GetCells().Add(cell);
                    }

                    rowContext.MoveNext();
                }

                // The row format is applied after all cells are read, because the row context
                // gathers row properties while it walks the row's children.
                row.SetFormat(rowContext.GetRowProperties().GetFormat());
                table.GetRows().Add(row);
            }
            else if (name == StringTable.GetString2(1267819783))
            {
                ReadTableColumns(current, table.GetColumns());
            }

            tableContext.MoveNext();
        }

        // The graphics state is applied before the table properties format, so any part set by
        // both comes from the second call.
        table.SetFormat(tableContext.GetGraphicsState().Clone());
        table.SetFormat(tableContext.GetTableProperties().GetFormat());

        containerStack.Peek().Add(table);

        return table;
    }

    /// <summary>
    /// Replaces the blocks of body with the content of one child element in the default namespace.
    /// If that child is missing, body is left untouched; otherwise its old blocks are cleared
    /// before reading. The stack push and pop are balanced, so the caller's container is current
    /// again afterwards.
    /// </summary>
    void ReadSectionBody(XElement element, ContentStream2 body)
    {
        element = element.Elements(XName.Get(StringTable.GetString2(1267820234), NamespaceRegistry.DefaultNamespace.NamespaceName)).FirstOrDefault();
        if (element == null)
            return;

        body.GetBlocks().Clear();
        containerStack.Push(body.GetBlocks());
        StyleContext context = new StyleContext(this, element);
        ReadBlockContent(context);
        containerStack.Pop();
    }

    /// <summary>
    /// Reads a whole auxiliary part into a new primary BodyPart. It returns null when the XML has
    /// no root element. The container stack is cleared first, and the part's blocks are left on it.
    /// </summary>
    BodyPart ReadPartContent(PackagePart part)
    {
        BodyPart bodyPart = null;

        using (Stream stream = part.GetStream())
        {
            XDocument document = XDocument.Load(stream);
            if (document.Root != null)
            {
                bodyPart = new BodyPart(targetDocument, FooterKind.Primary);

                // Clearing the stack drops whatever containers earlier parts left behind, so
                // blocks from this part can only go into bodyPart.
                containerStack.Clear();
                containerStack.Push(bodyPart.GetBlocks());

                StyleContext context = new StyleContext(this, document.Root);
                ReadBlockContent(context);
            }
        }

        return bodyPart;
    }

    /// <summary>
    /// Reads the main body element: it starts a first section and reads all blocks into the current
    /// section. Body-level section properties then go to the last section, and a background element
    /// styles the first section. Without a body element, nothing is read and no section is created.
    /// </summary>
    void ReadMainBody(XDocument document)
    {
        XElement body = document.Root.Element(XName.Get(StringTable.GetString2(1267820216), NamespaceRegistry.DefaultNamespace.NamespaceName));

        if (body == null)
            return;

        // The stack is reset here because ReadPartContent leaves its own blocks on it.
        containerStack.Clear();
        containerStack.Push(AddSection().GetChildren());

        StyleContext context = new StyleContext(this, body);

        ReadBlockContent(context);

        // Trailing section properties belong to whatever section is last after reading. This may
        // differ from the first one if paragraph-level section breaks created more sections.
        if (context.GetSectionProperties() != null)
        {
            NodeGroup section = targetDocument.GetSections().Last();
            section.SetStyleSheet(context.GetSectionProperties().GetPageSetup().Clone());
            section.SetTargetSet(context.GetSectionProperties().GetMargins().Clone());
            section.SetSourceSet(context.GetSectionProperties().GetNumbering().Clone());
            foreach (BodyPart part in context.GetSectionProperties().GetHeadersFooters())
                section.GetAnchor().Add(part.Clone(true));

            if (section.GetPrevious() != null)
            {
                NodeGroup previousSection = (NodeGroup)section.GetPrevious();
                foreach (BodyPart part in previousSection.GetAnchor())
                {
                    if (section.GetAnchor()[part.GetKind()] == null)
                        section.GetAnchor().Add(part.Clone(true));
                }
            }
        }

        // The background applies only when at least one section exists. It is written into the
        // first section's style sheet.
        XElement background = document.Root.Element(XName.Get(StringTable.GetString2(1267820213), NamespaceRegistry.DefaultNamespace.NamespaceName));
        if (background != null && targetDocument.GetSections().Count > 0)
        {
            NodeGroup firstSection = targetDocument.GetSections().First();

            // A nested element with the same local name in Namespace14 takes priority, and its
            // first fill child is read. Only without that nested element is a color attribute on
            // the background element used, and an empty color is ignored.
            XElement shapeBackground = background.Element(XName.Get(StringTable.GetString2(1267820213), NamespaceRegistry.Namespace14.NamespaceName));

            if (shapeBackground != null)
            {
                XElement fill = shapeBackground.Elements(XName.Get(StringTable.GetString2(1267767993), NamespaceRegistry.Namespace14.NamespaceName)).FirstOrDefault();
                if (fill != null)
                    ReadBackgroundFill(fill, firstSection.GetStyleSheet().GetBackground());
            }
            else
            {
                Color2 color = ReadColorAttribute(background);
                if (!color.IsEmpty())
                    firstSection.GetStyleSheet().GetBackground().SetFill(color);
            }
        }
    }

    /// <summary>
    /// Copies recognized core metadata elements into built-in document properties, matched by local
    /// name only. Unknown elements and empty values are skipped. If a name repeats, the later value
    /// overwrites the earlier one.
    /// </summary>
    void ReadCoreProperties(XDocument document)
    {
        XElement root = document.Root;
        if (root == null)
            return;

        foreach (XElement child in root.Elements())
        {
            string name = child.Name.LocalName;
            BuiltInDocumentProperty property;
            if (name == StringTable.GetString2(1267820196))
                property = BuiltInDocumentProperty.Title;
            else if (name == StringTable.GetString2(1267820176))
                property = BuiltInDocumentProperty.Author;
            else if (name == StringTable.GetString2(1267820162))
                property = BuiltInDocumentProperty.Subject;
            else if (name == StringTable.GetString2(1267820156))
                property = BuiltInDocumentProperty.Comments;
            else if (name == StringTable.GetString2(1267820130))
                property = BuiltInDocumentProperty.DateContentCreated;
            else if (name == StringTable.GetString2(1267820124))
                property = BuiltInDocumentProperty.DateLastSaved;
            else if (name == StringTable.GetString2(1267820109))
                property = BuiltInDocumentProperty.Category;
            else if (name == StringTable.GetString2(1267820094))
                property = BuiltInDocumentProperty.Status;
            else if (name == StringTable.GetString2(1267820066))
                property = BuiltInDocumentProperty.Keywords;
            else if (name == StringTable.GetString2(1267820051))
                property = BuiltInDocumentProperty.LastSavedBy;
            else
                continue;

            string value = child.Value;
            if (!string.IsNullOrEmpty(value)) targetDocument.GetProperties().GetBuiltIn()[property] = value;
        }
    }

    /// <summary>
    /// Same pattern as ReadCoreProperties, applied to extended metadata. Counts such as Pages and
    /// Words are stored as their raw text.
    /// </summary>
    void ReadExtendedProperties(XDocument document)
    {
        XElement root = document.Root;
        if (root == null)
            return;

        foreach (XElement child in root.Elements())
        {
            string name = child.Name.LocalName;
            sadoc.BuiltInDocumentProperty property;
            if (name == StringTable.GetString2(1267820038))
                property = sadoc.BuiltInDocumentProperty.Manager;
            else if (name == StringTable.GetString2(1267820528))
                property = sadoc.BuiltInDocumentProperty.Company;
            else if (name == StringTable.GetString2(1267820514))
                property = sadoc.BuiltInDocumentProperty.HyperlinkBase;
            else if (name == StringTable.GetString2(1267820502))
                property = sadoc.BuiltInDocumentProperty.Pages;
            else if (name == StringTable.GetString2(1267820482))
                property = sadoc.BuiltInDocumentProperty.Words;
            else if (name == StringTable.GetString2(1267820478))
                property = sadoc.BuiltInDocumentProperty.Characters;
            else if (name == StringTable.GetString2(1267820461))
                property = sadoc.BuiltInDocumentProperty.CharactersWithSpaces;
            else if (name == StringTable.GetString2(1267820426))
                property = sadoc.BuiltInDocumentProperty.Lines;
            else if (name == StringTable.GetString2(1267820422))
                property = sadoc.BuiltInDocumentProperty.Paragraphs;
            else
                continue;

            string value = child.Value;
            if (!string.IsNullOrEmpty(value)) targetDocument.GetProperties().GetBuiltIn()[property] = value;
        }
    }

    /// <summary>
    /// Reads the scheme document passed to it by LoadPackageParts. Its first Namespace11 container
    /// child holds a color scheme, a set of style lists, and major and minor font groups. The style
    /// lists are appended in document order: fills to headerBlocks, lines to sections, and
    /// backgrounds to footerBlocks. A missing root or container returns early.
    /// </summary>
    void ReadNumbering(XDocument document)
    {
        if (document.Root == null)
            return;

        XElement elements = document.Root.Elements(XName.Get(StringTable.GetString2(1267819073), NamespaceRegistry.Namespace11.NamespaceName)).FirstOrDefault();
        if (elements == null)
            return;

        foreach (XElement child in elements.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267819061))
            {
                ReadColorScheme(child);
            }
            else if (name == StringTable.GetString2(1267819045))
            {
                XElement fillStyles = child.Elements(XName.Get(StringTable.GetString2(1267819012), NamespaceRegistry.Namespace11.NamespaceName)).FirstOrDefault();
                if (fillStyles != null)
                {
                    foreach (XElement fillElement in fillStyles.Elements())
                    {
                        // Each fill starts from a fresh BrushInfo, and the returned brush is
                        // stored even when the element kind was not recognized.
                        BrushInfo brush = ReadParagraphContent(fillElement, new BrushInfo());

                        headerBlocks.Add(brush);
                    }
                }

                XElement lineStyles = child.Elements(XName.Get(StringTable.GetString2(1267819497), NamespaceRegistry.Namespace11.NamespaceName)).FirstOrDefault();
                if (lineStyles != null)
                {
                    foreach (XElement lineElement in lineStyles.Elements(XName.Get(StringTable.GetString2(1267823816), NamespaceRegistry.Namespace11.NamespaceName)))
                    {
                        // Only line children with the specific Namespace11 name are read. Other
                        // children of the line list are ignored.
                        BorderStyle line = new BorderStyle();
                        ReadLineStyle(lineElement, line);

                        sections.Add(line);
                    }
                }

                XElement backgroundStyles = child.Elements(XName.Get(StringTable.GetString2(1267819480), NamespaceRegistry.Namespace11.NamespaceName)).FirstOrDefault();
                if (backgroundStyles != null)
                {
                    foreach (XElement backgroundElement in backgroundStyles.Elements())
                    {
                        BrushInfo brush = ReadParagraphContent(backgroundElement, new BrushInfo());
                        footerBlocks.Add(brush);
                    }
                }
            }
            else if (name == StringTable.GetString2(1267819029))
            {
                // True marks the major group and false the minor one, matching the two
                // dictionaries that GetFontName consults.
                XElement majorFont = child.Elements(XName.Get(StringTable.GetString2(1267819459), NamespaceRegistry.Namespace11.NamespaceName)).FirstOrDefault();
                if (majorFont != null)
                    ReadFontScheme(majorFont, true);

                XElement minorFont = child.Elements(XName.Get(StringTable.GetString2(1267819443), NamespaceRegistry.Namespace11.NamespaceName)).FirstOrDefault();
                if (minorFont != null)
                    ReadFontScheme(minorFont, false);
            }
        }
    }
    /// <summary>
    /// Reads document defaults. One child replaces the default character format with a new
    /// ViewSettings before reading into it, and another does the same for the default paragraph
    /// format. A child that lacks its properties element still resets the default.
    /// </summary>
    void ReadHeadersFooters(XElement element)
    {
        foreach (XElement child in element.Elements())
        {
            string name = child.Name.LocalName;
            if (name == StringTable.GetString2(1267819427))
            {
                targetDocument.SetDefaultFormat(new ViewSettings());
                XElement characterProperties = child.Element(XName.Get(StringTable.GetString2(1267763607), NamespaceRegistry.DefaultNamespace.NamespaceName));
                if (characterProperties != null)
                    ReadFieldBounds(characterProperties, targetDocument.GetDefaultCharacterFormat());
            }
            else if (name == StringTable.GetString2(1267819410))
            {
                targetDocument.SetDefaultFormat(new CharacterFormat2());

                XElement paragraphProperties = child.Element(XName.Get(StringTable.GetString2(1267763609), NamespaceRegistry.DefaultNamespace.NamespaceName));
                if (paragraphProperties != null)
                    ReadFieldProperties(paragraphProperties, targetDocument.GetDefaultParagraphFormat());
            }
        }
    }

    /// <summary>
    /// Switches the per-part state to part. The id map and gathered relationship ids are emptied,
    /// so later cleanup touches only ids found in this part. It must be called before reading each
    /// part's XML.
    /// </summary>
    void SetCurrentPart(PackagePart part)
    {
        currentPart = part;
        idMap.Clear();
        currentPartName = null;
        relationshipIds.Clear();
    }

    /// <summary>
    /// Clears everything one document read fills, so a reused instance starts clean. levelColors is
    /// refilled with Color2.Empty for ThemeColorKind values 1 through 12.
    /// </summary>
    void ResetState()
    {
        paragraphStylesById.Clear();
        tableStylesById.Clear();
        listStylesById.Clear();
        headerPartsById.Clear();
        footerPartsById.Clear();

        sections.Clear();
        headerBlocks.Clear();
        footerBlocks.Clear();

        levelColors.Clear();

        for (int level = 1; level <= 12; level++)
            levelColors[(ThemeColorKind)level] = Color2.Empty;

        defaultAsciiFont = null;
        defaultEastAsiaFont = null;
        defaultComplexScriptFont = null;
        defaultHighAnsiFont = null;
        defaultHighAnsiAltFont = null;
        defaultOtherFont = null;
        latinCulture = null;
        eastAsiaCulture = null;
        complexCulture = null;

        currentPart = null;
        hasBinaryData = false;

        fontNamesByCulture.Clear();
        altFontNamesByCulture.Clear();
    }

    /// <summary>
    /// Reads the package in a fixed order: main part lookup, core, extended and custom properties,
    /// styles, scheme, fonts, settings, auxiliary parts, header and footer definitions, and finally
    /// the main body. Styles, fonts and definitions must be loaded before the body refers to them.
    /// When the option is enabled, each processed part and its relationship are deleted, except the
    /// scheme part, which is only read.
    /// </summary>
    void LoadPackageParts()
    {
        mainPart = null;
        Stream stream;
        PackageRelationship mainRelationship = openPackage.GetRelationshipsByType(StringTable.GetString2(1267819313)).FirstOrDefault();
        if (mainRelationship != null)
        {
            Uri mainUri = PackUriHelper.ResolvePartUri(mainRelationship.SourceUri, mainRelationship.TargetUri);
            mainPart = openPackage.GetPart(mainUri);
        }

        // A package without a main document relationship cannot be read, and an IOException with
        // no message is thrown.
        if (mainPart == null)
            throw new IOException();

        // Package-level relationships resolve against their own SourceUri. Main-part relationships
        // below go through GetPartByUri instead.
        PackageRelationship coreRelationship = openPackage.GetRelationshipsByType(StringTable.GetString2(1267821784)).FirstOrDefault();
        if (coreRelationship != null)
        {
            Uri coreUri = PackUriHelper.ResolvePartUri(coreRelationship.SourceUri, coreRelationship.TargetUri);
            PackagePart corePart = openPackage.GetPart(coreUri);
            using (stream = corePart.GetStream())
            {
                XDocument coreDocument = XDocument.Load(stream, LoadOptions.PreserveWhitespace);
                ReadCoreProperties(coreDocument);
            }

            if (options.GetEnabled())
            {
                openPackage.DeleteRelationship(coreRelationship.Id);
                openPackage.DeletePart(coreUri);
            }
        }

        PackageRelationship extendedRelationship = openPackage.GetRelationshipsByType(StringTable.GetString2(1267821700)).FirstOrDefault();
        if (extendedRelationship != null)
        {
            Uri extendedUri = PackUriHelper.ResolvePartUri(extendedRelationship.SourceUri, extendedRelationship.TargetUri);
            PackagePart extendedPart = openPackage.GetPart(extendedUri);
            using (stream = extendedPart.GetStream())
            {
                XDocument extendedDocument = XDocument.Load(stream, LoadOptions.PreserveWhitespace);
                ReadExtendedProperties(extendedDocument);
            }

            if (options.GetEnabled())
            {
                openPackage.DeleteRelationship(extendedRelationship.Id);
                openPackage.DeletePart(extendedUri);
            }
        }

        PackageRelationship customRelationship = openPackage.GetRelationshipsByType(StringTable.GetString2(1267821606)).FirstOrDefault();
        if (customRelationship != null)
        {
            Uri customUri = PackUriHelper.ResolvePartUri(customRelationship.SourceUri, customRelationship.TargetUri);
            PackagePart customPart = openPackage.GetPart(customUri);
            using (stream = customPart.GetStream())
            {
                XDocument customDocument = XDocument.Load(stream, LoadOptions.PreserveWhitespace);
                ReadCustomProperties(customDocument);
            }

            if (options.GetEnabled())
            {
                openPackage.DeleteRelationship(customRelationship.Id);
                openPackage.DeletePart(customUri);
            }
        }

        PackageRelationship stylesRelationship = mainPart.GetRelationshipsByType(StringTable.GetString2(1267822018)).FirstOrDefault();
        if (stylesRelationship != null)
        {
            PackagePart stylesPart = GetPartByUri(stylesRelationship.TargetUri);
            using (stream = stylesPart.GetStream())
            {
                XDocument stylesDocument = XDocument.Load(stream);
                ReadStyles(stylesDocument);
            }

            if (options.GetEnabled())
            {
                mainPart.DeleteRelationship(stylesRelationship.Id);
                openPackage.DeletePart(PackUriHelper.ResolvePartUri(mainPart.Uri, stylesRelationship.TargetUri));
            }
        }

        PackageRelationship themeRelationship = mainPart.GetRelationshipsByType(StringTable.GetString2(1267821943)).FirstOrDefault();
        if (themeRelationship != null)
        {
            PackagePart themePart = GetPartByUri(themeRelationship.TargetUri);
            using (stream = themePart.GetStream())
            {
                XDocument themeDocument = XDocument.Load(stream);
                ReadNumbering(themeDocument);
            }
        }

        PackageRelationship fontsRelationship = mainPart.GetRelationshipsByType(StringTable.GetString2(1267821863)).FirstOrDefault();
        if (fontsRelationship != null)
        {
            PackagePart fontsPart = GetPartByUri(fontsRelationship.TargetUri);
            using (stream = fontsPart.GetStream())
            {
                XDocument fontsDocument = XDocument.Load(stream);
                ReadFontTable(fontsDocument);
            }

            if (options.GetEnabled())
            {
                mainPart.DeleteRelationship(fontsRelationship.Id);
                openPackage.DeletePart(PackUriHelper.ResolvePartUri(mainPart.Uri, fontsRelationship.TargetUri));
            }
        }

        PackageRelationship settingsRelationship = mainPart.GetRelationshipsByType(StringTable.GetString2(1267822294)).FirstOrDefault();
        if (settingsRelationship != null)
        {
            PackagePart settingsPart = GetPartByUri(settingsRelationship.TargetUri);
            // Settings are read with the per-part state reset, so relationship ids found while
            // reading settings are deleted from the settings part when the option is on.
            SetCurrentPart(settingsPart);

            using (stream = settingsPart.GetStream())
            {
                XDocument settingsDocument = XDocument.Load(stream);
                ReadDocumentSettings(settingsDocument);
            }

            if (options.GetEnabled())
            {
                foreach (string relationshipId in relationshipIds)
                {
                    if (settingsPart.RelationshipExists(relationshipId))
                        settingsPart.DeleteRelationship(relationshipId);
                }

                mainPart.DeleteRelationship(settingsRelationship.Id);
                openPackage.DeletePart(PackUriHelper.ResolvePartUri(mainPart.Uri, settingsRelationship.TargetUri));
            }
        }

        // Four relationship types select the auxiliary parts. Each part is read into partsById
        // under its relationship id.
        IEnumerable<PackageRelationship> partRelationships = mainPart.GetRelationships().Where(p => p.RelationshipType == StringTable.GetString2(1267763545) || p.RelationshipType == StringTable.GetString2(1267763504) || p.RelationshipType == StringTable.GetString2(1267764280) || p.RelationshipType == StringTable.GetString2(1267764172));
        // The relationships are copied to an array first, because the loop deletes relationships
        // from mainPart and the lazy query must not be enumerated while that happens.
        foreach (PackageRelationship partRelationship in partRelationships.ToArray())
        {
            PackagePart part = GetPartByUri(partRelationship.TargetUri);
            SetCurrentPart(part);

            BodyPart bodyPart = ReadPartContent(part);
            // Parts whose XML has no root are not stored, so their ids have no entry in partsById.
            if (bodyPart != null)
                partsById[partRelationship.Id] = bodyPart;

            if (options.GetEnabled())
            {
                foreach (string relationshipId in relationshipIds)
                {
                    if (part.RelationshipExists(relationshipId))
                        part.DeleteRelationship(relationshipId);
                }

                mainPart.DeleteRelationship(partRelationship.Id);
                openPackage.DeletePart(PackUriHelper.ResolvePartUri(mainPart.Uri, partRelationship.TargetUri));
            }
        }

        // Only the first relationship of each definitions type is read. Header definitions go into
        // headerPartsById and footer definitions into footerPartsById.
        PackageRelationship headerRelationship = mainPart.GetRelationshipsByType(StringTable.GetString2(1267822202)).FirstOrDefault();
        if (headerRelationship != null)
        {
            PackagePart headerPart = GetPartByUri(headerRelationship.TargetUri);
            SetCurrentPart(headerPart);
            using (stream = headerPart.GetStream())
            {
                XDocument headerDocument = XDocument.Load(stream);
                ReadPartDefinitions(headerDocument, headerPartsById, HyperlinkTarget.Header);
            }

            if (options.GetEnabled())
            {
                foreach (string relationshipId in relationshipIds)
                {
                    if (headerPart.RelationshipExists(relationshipId))
                        headerPart.DeleteRelationship(relationshipId);
                }

                mainPart.DeleteRelationship(headerRelationship.Id);
                openPackage.DeletePart(PackUriHelper.ResolvePartUri(mainPart.Uri, headerRelationship.TargetUri));
            }
        }

        PackageRelationship footerRelationship = mainPart.GetRelationshipsByType(StringTable.GetString2(1267822126)).FirstOrDefault();
        if (footerRelationship != null)
        {
            PackagePart footerPart = GetPartByUri(footerRelationship.TargetUri);
            SetCurrentPart(footerPart);
            using (stream = footerPart.GetStream())
            {
                XDocument footerDocument = XDocument.Load(stream);
                ReadPartDefinitions(footerDocument, footerPartsById, HyperlinkTarget.Footer);
            }

            if (options.GetEnabled())
            {
                foreach (string relationshipId in relationshipIds)
                {
                    if (footerPart.RelationshipExists(relationshipId))
                        footerPart.DeleteRelationship(relationshipId);
                }

                mainPart.DeleteRelationship(footerRelationship.Id);
                openPackage.DeletePart(PackUriHelper.ResolvePartUri(mainPart.Uri, footerRelationship.TargetUri));
            }
        }

        // The main part is read last, so every dictionary filled above is available to the body
        // readers.
        SetCurrentPart(mainPart);
        using (stream = mainPart.GetStream())
        {
            XDocument mainDocument = XDocument.Load(stream);
            ReadMainBody(mainDocument);

            if (options.GetEnabled() && mainDocument.Root != null)
            {
                foreach (string relationshipId in relationshipIds)
                {
                    if (mainPart.RelationshipExists(relationshipId)) mainPart.DeleteRelationship(relationshipId);
                }

                // With the option on, the main part keeps only an empty root element. Its stream
                // is truncated and the emptied XML is saved back.
                mainDocument.Root.RemoveNodes();
                stream.SetLength(0);
                mainDocument.Save(stream);
                stream.Flush();
            }
        }
    }

    /// <summary>
    /// Creates and returns a new DocumentModel read from source. handler must also implement
    /// IReaderOptions, or the cast throws. When the option is enabled, source is copied into memory
    /// and opened read-write, so parts can be deleted and rewritten. Otherwise the package is
    /// opened read-only directly on source.
    /// </summary>
    public DocumentModel LoadDocument(Stream source, ContentHandler handler)
    {
        options = (IReaderOptions)handler;
        targetDocument = new DocumentModel();

        targetDocument.GetSettings().SetCompatibilityMode(14);

        // State left over from a previous call is cleared before any part is read.
        ResetState();

        if (handler.GetEnabled())
        {
            using (var buffer = new MemoryStream())
            {
                source.CopyTo(buffer);

                // The using stores the package in openPackage as well, because GetPartByUri and
                // LoadPackageParts read that field.
                using (var package = openPackage = Package.Open(buffer, FileMode.Open, FileAccess.ReadWrite))
                {
                    LoadPackageParts();

                    foreach (PackagePart part in openPackage.GetParts())
                    {
                        // Parts are skipped unless their lower-cased content type starts with the
                        // tested prefix; parts with the one excluded extension are skipped too.
                        if (!part.ContentType.ToLower().StartsWith(StringTable.GetString2(1267822547)) || Path.GetExtension(part.Uri.OriginalString).ToLower() == StringTable.GetString2(1267947614))//don't process them
                            continue;

                        using (Stream partStream = part.GetStream())
                        {
                            XDocument document = XDocument.Load(partStream);

                            if (document.Root != null)
                                StripElement(document.Root);

                            // The part is truncated and rewritten with the stripped XML.
                            partStream.SetLength(0);
                            document.Save(partStream);
                            partStream.Flush();
                        }
                    }
                }

                // buffer.ToArray runs after the package's using block ends. Disposing the package
                // writes its changes into buffer, so the stored bytes include the deletions and
                // rewrites.
                if (hasBinaryData)
                    targetDocument.GetSourceData().RawBytes = buffer.ToArray();
            }
        }
        else
        {
            using (var package = openPackage = Package.Open(source, FileMode.Open, FileAccess.Read))
            {
                LoadPackageParts();
            }
        }

        return targetDocument;
    }

    /// <summary>
    /// Parses a path command string into subpaths of path. Absolute coordinates are shifted by
    /// subtracting origin, while relative ones are added to the current point. Commands that need a
    /// current subpath start one at (0, 0) if none is open. The clip and no-draw flags are applied
    /// to each group of subpaths when that group ends.
    /// </summary>
    private sealed class PathDataParser
    {
        private GeometryCollection path;
        private Point3 origin;
        private Size2 viewport;
        private int[] arguments;
        private MatchCollection tokens;
        private int tokenIndex;

        public PathDataParser(string data, GeometryCollection path, int[] arguments, Point3 origin,
            Size2 viewport)
        {
            this.path = path;
            this.arguments = arguments;
            this.origin = origin;
            this.viewport = viewport;
            var tokenPattern = new Regex(StringTable.GetString2(1267763533), RegexOptions.Compiled);

            // The data is lower-cased before matching, so the command strings compared in
            // ParsePathData are lower case.
            tokens = tokenPattern.Matches(data.ToLower());
        }
        /// <summary>
        /// The standard cubic Bezier constant for a quarter ellipse, about 0.5523. The
        /// quarter-curve commands use it to place control points.
        /// </summary>
        private static readonly double BezierControlFactor = (4.0 / 3.0) * (Math.Sqrt(2) - 1);
        /// <summary>
        /// Collects the numbers that follow the command token at tokenIndex, and stops at the first
        /// token that is not a comma, an @ reference, or a number. A missing value next to a comma
        /// becomes 0: tokens "10" "," "," "5" give [10, 0, 5], a leading comma gives [0, ...], and
        /// a trailing comma adds 0.
        /// </summary>
        private int[] ParsePathNumbers()
        {
            List<int> res = new List<int>();
            bool coordinate_exists = true;
            bool mid_curve = false;
            // Moves past the command token itself before scanning numbers.
            ++tokenIndex;
            for (; tokenIndex < tokens.Count; ++tokenIndex)
            {
                char c = tokens[tokenIndex].Value[0];
                if (c == ',')
                {
                    if (mid_curve || coordinate_exists)
                        res.Add(0);

                    mid_curve = true;
                }
                else if (c == '@')
                {
                    mid_curve = false;
                    int n;
                    // An @n token reads arguments[n]. An index that cannot be parsed, or is at or
                    // past arguments.Length, gives 0.
                    if (int.TryParse(tokens[tokenIndex].Value.Substring(1), out n) && n < arguments.Length)
                        res.Add(arguments[n]);
                    else
                        res.Add(0);
                }
                else if ((c >= '0' && c <= '9') || c == '+' || c == '-')
                {
                    mid_curve = false;
                    int n;
                    if (int.TryParse(tokens[tokenIndex].Value, out n))
                        res.Add(n);
                    else
                        res.Add(0);
                }
                else
                {
                    break;
                }

                coordinate_exists = false;
            }

            if (mid_curve)
                res.Add(0);
            // Steps back so that the outer loop's increment lands on the token that stopped the
            // scan, which is the next command.
            --tokenIndex;
            return res.ToArray();
        }

        /// <summary>
        /// Starts a new subpath in path and places its first point at start with a move.
        /// </summary>
        private PathSegmentList CreateSubpath(Point3 start)
        {
            PathSegmentList subpath = path.CreateElement(viewport);
            subpath.AddMove(start);
            return subpath;
        }
        /// <summary>
        /// Applies one group's flags to every subpath added since path_index. Each gets
        /// ElementKind.Clip or Normal, and auto-close set to the opposite of the no-draw flag.
        /// </summary>
        private void ApplyPathFlags(int path_index, bool is_clipped, bool is_do_not_draw)
        {
            for (int index = path_index; index < path.GetItemCount(); index++)
            {
                path[index].SetLineCap((is_clipped ? ElementKind.Clip : ElementKind.Normal));
                path[index].SetAutoClose(!is_do_not_draw);
            }
        }


        /// <summary>
        /// Walks every token, updating the current point start and the open subpath. Each command
        /// that draws keeps start at its last point, so the next command continues from there. A
        /// command whose number count does not fit its groups is skipped entirely. After the loop,
        /// the last group's flags are applied.
        /// </summary>
        public void ParsePathData()
        {
            PathSegmentList subpath = null;

            Point3 start = new Point3(0, 0);
            bool is_clip = false;
            bool is_do_not_draw = false;

            // The index of the first subpath of the current group. Only subpaths from this index
            // on receive the group's flags.
            int last_path_index = 0;
            for (tokenIndex = 0; tokenIndex < tokens.Count; ++tokenIndex)
            {
                string token = tokens[tokenIndex].Value;
                if (token == StringTable.GetString2(1267763919))
                {
                    int[] ws = ParsePathNumbers();
                    // An absolute move needs exactly two numbers; any other count leaves the
                    // current subpath open.
                    if (ws.Length != 2)
                        continue;

                    start = new Point3(ws[0] - origin.GetX(), ws[1] - origin.GetY());
                    subpath = CreateSubpath(start);
                }
                else if (token == StringTable.GetString2(1267965304))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 2) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 2)
                    {
                        start = new Point3(values[i] - origin.GetX(), values[i + 1] - origin.GetY());
                        subpath.AddLine(start);
                    }
                }
                else if (token == StringTable.GetString2(1267914333))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 6) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 6)
                    {
                        start = new Point3(values[i + 4] - origin.GetX(), values[i + 5] - origin.GetY());
                        subpath.AddCubic(
                            new Point3(values[i] - origin.GetX(), values[i + 1] - origin.GetY()),
                            new Point3(values[i + 2] - origin.GetX(), values[i + 3] - origin.GetY()),
                            start);
                    }
                }
                else if (token == StringTable.GetString2(1267913200))
                {
                    // Closes the figure and drops the subpath, so the next drawing command starts
                    // a fresh subpath at (0, 0) unless a move comes first.
                    if (subpath != null)
                        subpath.CloseFigure();
                    subpath = null;
                }
                else if (token == StringTable.GetString2(1267965227))
                {
                    // Ends a group: flags collected since the last group end apply to its
                    // subpaths, then both flags are reset for the next group.
                    ApplyPathFlags(last_path_index, is_clip, is_do_not_draw);
                    last_path_index = path.GetItemCount();
                    subpath = null;
                    is_clip = false;
                    is_do_not_draw = false;
                }
                else if (token == StringTable.GetString2(1267914206))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 2) != 0)
                        continue;

                    // All pairs of a relative move are summed into one point. From (0, 0), "10,10
                    // 5,5" gives a single move to (15, 15).
                    for (int i = 0; i < values.Length; i += 2)
                    {
                        start = new Point3(values[i] + start.GetX(), values[i + 1] + start.GetY());
                    }

                    subpath = CreateSubpath(start);
                }
                else if (token == StringTable.GetString2(1267894870))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 2) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 2)
                    {
                        // Each relative line is measured from the previous end point, so 10,0 then
                        // 0,10 from (5, 5) draws to (15, 5) and then (15, 15).
                        start = new Point3(values[i] + start.GetX(), values[i + 1] + start.GetY());
                        subpath.AddLine(start);
                    }
                }
                else if (token == StringTable.GetString2(1267922050))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 6) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 6)
                    {
                        // All three points of a relative curve are offsets from the segment's
                        // start point. The current point moves only after the curve is added.
                        Point3 end = new Point3(values[i + 4] + start.GetX(), values[i + 5] + start.GetY());

                        subpath.AddCubic(
                            new Point3(values[i] + start.GetX(), values[i + 1] + start.GetY()),
                            new Point3(values[i + 2] + start.GetX(), values[i + 3] + start.GetY()),
                            end);
                        start = end;
                    }
                }
                else if (token == StringTable.GetString2(1267763911))
                {
                    is_clip = true;
                }
                else if (token == StringTable.GetString2(1267763902))
                {
                    is_do_not_draw = true;
                }
                else if (token == StringTable.GetString2(1267763893))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 6) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 6)
                    {
                        double x = values[i] - origin.GetX();
                        double y = values[i + 1] - origin.GetY();
                        double w = values[i + 2];
                        double h = values[i + 3];
                        // Both angles use integer division before conversion to double, so
                        // fractions are dropped: 5898240 / 65536 gives 90, while 100000 / 65536
                        // gives 1.
                        double start_angle = values[i + 4] / 65536;
                        double sweep_angle = values[i + 5] / 65536;

                        // Radii are half the given width and height. The angle passed in is the
                        // difference of the two values. The arc's points are relative to the
                        // ellipse center and are then moved to x, y.
                        Point3[] arc = ImageScaler.CreateArc(w / 2, h / 2, start_angle, sweep_angle - start_angle);

                        if (arc.Length != 0)
                        {
                            //offset
                            Matrix2D offset = new Matrix2D();
                            offset.Translate(x, y);
                            arc = offset.TransformAll(arc);
                            start = arc[0];
                            // A line joins the previous point to the arc start, so the figure
                            // stays connected. The arc array is read as a start point followed by
                            // groups of three: control, control, end.
                            subpath.AddLine(start);

                            for (int j = 1; j < arc.Length; j += 3)
                                subpath.AddCubic(arc[j + 0], arc[j + 1], arc[j + 2]);

                            start = arc[arc.Length - 1];
                        }
                    }
                }
                else if (token == StringTable.GetString2(1267763884))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 6) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 6)
                    {
                        double x = values[i] - origin.GetX();
                        double y = values[i + 1] - origin.GetY();
                        double w = values[i + 2];
                        double h = values[i + 3];
                        double start_angle = values[i + 4] / 65536;
                        double sweep_angle = values[i + 5] / 65536;

                        Point3[] arc = ImageScaler.CreateArc(w / 2, h / 2, start_angle, sweep_angle - start_angle);

                        if (arc.Length != 0)
                        {
                            //offset
                            Matrix2D offset = new Matrix2D();
                            offset.Translate(x, y);
                            arc = offset.TransformAll(arc);
                            start = arc[0];
                            // Unlike the command above, this one moves to the arc start without
                            // drawing, so each arc is a separate figure within the subpath.
                            subpath.AddMove(start);

                            for (int j = 1; j < arc.Length; j += 3)
                                subpath.AddCubic(arc[j + 0], arc[j + 1], arc[j + 2]);

                            start = arc[arc.Length - 1];
                        }
                    }
                }
                else if (token == StringTable.GetString2(1267763867))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 8) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 8)
                    {
                        double x1 = values[i] - origin.GetX();
                        double y1 = values[i + 1] - origin.GetY();
                        double x2 = values[i + 2] - origin.GetX();
                        double y2 = values[i + 3] - origin.GetY();
                        // Bounding-box form: cx and cy are the half extents and (sx, sy) the
                        // center. The box (0,0)-(100,50) gives radii 50 and 25 and center (50,
                        // 25).
                        double cx = (x2 - x1) / 2;
                        double cy = (y2 - y1) / 2;
                        double sx = x1 + cx;
                        double sy = y1 + cy;

                        // The start and end angles come from the two direction points, taken
                        // relative to the center. With the box above, (100, 25) gives 0 degrees
                        // and (50, 50) gives 90.
                        Point3 pt3 = new Point3(values[i + 4] - sx, values[i + 5] - sy);
                        Point3 pt4 = new Point3(values[i + 6] - sx, values[i + 7] - sy);

                        double st = Math.Atan2(pt3.GetY(), pt3.GetX()) * 180 / Math.PI;
                        double et = Math.Atan2(pt4.GetY(), pt4.GetX()) * 180 / Math.PI;
                        // This form subtracts 360 from the angle difference: 0 to 90 degrees
                        // becomes -270, so the arc runs the other way round.
                        Point3[] arc = ImageScaler.CreateArc(cx, cy, st, et - st - 360);

                        if (arc.Length != 0)
                        {
                            //offset
                            Matrix2D offset = new Matrix2D();
                            offset.Translate(sx, sy);
                            arc = offset.TransformAll(arc);
                            start = arc[0];
                            subpath.AddLine(start);

                            for (int j = 1; j < arc.Length; j += 3)
                                subpath.AddCubic(arc[j + 0], arc[j + 1], arc[j + 2]);

                            start = arc[arc.Length - 1];
                        }
                    }
                }
                else if (token == StringTable.GetString2(1267763858))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 8) != 0)
                        continue;

                    // Setting subpath to null makes the first arc start a new subpath at its own
                    // start point. Later arcs of the same command are joined to it with lines.
                    subpath = null;

                    for (int i = 0; i < values.Length; i += 8)
                    {
                        double x1 = values[i] - origin.GetX();
                        double y1 = values[i + 1] - origin.GetY();
                        double x2 = values[i + 2] - origin.GetX();
                        double y2 = values[i + 3] - origin.GetY();
                        double cx = (x2 - x1) / 2;
                        double cy = (y2 - y1) / 2;
                        double sx = x1 + cx;
                        double sy = y1 + cy;

                        Point3 pt3 = new Point3(values[i + 4] - sx, values[i + 5] - sy);
                        Point3 pt4 = new Point3(values[i + 6] - sx, values[i + 7] - sy);

                        double st = Math.Atan2(pt3.GetY(), pt3.GetX()) * 180 / Math.PI;
                        double et = Math.Atan2(pt4.GetY(), pt4.GetX()) * 180 / Math.PI;
                        Point3[] arc = ImageScaler.CreateArc(cx, cy, st, et - st - 360);

                        if (arc.Length != 0)
                        {
                            //offset
                            Matrix2D offset = new Matrix2D();
                            offset.Translate(sx, sy);
                            arc = offset.TransformAll(arc);
                            start = arc[0];

                            if (subpath == null)
                                subpath = CreateSubpath(start);
                            else
                                subpath.AddLine(start);

                            for (int j = 1; j < arc.Length; j += 3)
                                subpath.AddCubic(arc[j + 0], arc[j + 1], arc[j + 2]);

                            start = arc[arc.Length - 1];
                        }
                    }
                }
                else if (token == StringTable.GetString2(1267763849))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 8) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 8)
                    {
                        double x1 = values[i] - origin.GetX();
                        double y1 = values[i + 1] - origin.GetY();
                        double x2 = values[i + 2] - origin.GetX();
                        double y2 = values[i + 3] - origin.GetY();
                        double cx = (x2 - x1) / 2;
                        double cy = (y2 - y1) / 2;
                        double sx = x1 + cx;
                        double sy = y1 + cy;

                        Point3 pt3 = new Point3(values[i + 4] - sx, values[i + 5] - sy);
                        Point3 pt4 = new Point3(values[i + 6] - sx, values[i + 7] - sy);

                        double st = Math.Atan2(pt3.GetY(), pt3.GetX()) * 180 / Math.PI;
                        double et = Math.Atan2(pt4.GetY(), pt4.GetX()) * 180 / Math.PI;
                        // This form passes the plain difference: 0 to 90 degrees stays 90.
                        Point3[] arc = ImageScaler.CreateArc(cx, cy, st, et - st);

                        if (arc.Length != 0)
                        {
                            //offset
                            Matrix2D offset = new Matrix2D();
                            offset.Translate(sx, sy);
                            arc = offset.TransformAll(arc);
                            start = arc[0];
                            subpath.AddLine(start);

                            for (int j = 1; j < arc.Length; j += 3)
                                subpath.AddCubic(arc[j + 0], arc[j + 1], arc[j + 2]);

                            start = arc[arc.Length - 1];
                        }
                    }
                }
                else if (token == StringTable.GetString2(1267763840))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 8) != 0)
                        continue;

                    subpath = null;

                    for (int i = 0; i < values.Length; i += 8)
                    {
                        double x1 = values[i] - origin.GetX();
                        double y1 = values[i + 1] - origin.GetY();
                        double x2 = values[i + 2] - origin.GetX();
                        double y2 = values[i + 3] - origin.GetY();
                        double cx = (x2 - x1) / 2;
                        double cy = (y2 - y1) / 2;
                        double sx = x1 + cx;
                        double sy = y1 + cy;

                        Point3 pt3 = new Point3(values[i + 4] - sx, values[i + 5] - sy);
                        Point3 pt4 = new Point3(values[i + 6] - sx, values[i + 7] - sy);

                        double st = Math.Atan2(pt3.GetY(), pt3.GetX()) * 180 / Math.PI;
                        double et = Math.Atan2(pt4.GetY(), pt4.GetX()) * 180 / Math.PI;
                        Point3[] arc = ImageScaler.CreateArc(cx, cy, st, et - st);

                        if (arc.Length != 0)
                        {
                            //offset
                            Matrix2D offset = new Matrix2D();
                            offset.Translate(sx, sy);
                            arc = offset.TransformAll(arc);
                            start = arc[0];

                            if (subpath == null)
                                subpath = CreateSubpath(start);
                            else
                                subpath.AddLine(start);

                            for (int j = 1; j < arc.Length; j += 3)
                                subpath.AddCubic(arc[j + 0], arc[j + 1], arc[j + 2]);

                            start = arc[arc.Length - 1];
                        }
                    }
                }
                else if (token == StringTable.GetString2(1267763839) || token == StringTable.GetString2(1267763830))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 2) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    // The two quarter-curve commands differ only in their first direction. hv is
                    // flipped after every segment, so the segments alternate between the
                    // horizontal-first and vertical-first shapes.
                    bool hv = token == StringTable.GetString2(1267763839);
                    for (int i = 0; i < values.Length; i += 2)
                    {
                        Point3 end = new Point3(values[i] - origin.GetX(), values[i + 1] - origin.GetY());

                        // From (0, 0) to (100, 50) with hv true, the controls are (55.2, 0) and
                        // (100, 22.4). The curve leaves horizontally and reaches the end point
                        // vertically.
                        if (hv)
                            subpath.AddCubic(new Point3(start.GetX() + (end.GetX() - start.GetX()) * BezierControlFactor, start.GetY()), new Point3(end.GetX(), end.GetY() - (end.GetY() - start.GetY()) * BezierControlFactor), end);
                        else
                            subpath.AddCubic(new Point3(start.GetX(), start.GetY() + (end.GetY() - start.GetY()) * BezierControlFactor), new Point3(end.GetX() - (end.GetX() - start.GetX()) * BezierControlFactor, end.GetY()), end);

                        start = end;
                        hv = !hv;
                    }
                }
                else if (token == StringTable.GetString2(1267763821))
                {
                    int[] values = ParsePathNumbers();
                    if (values.Length == 0 || (values.Length % 2) != 0)
                        continue;

                    if (subpath == null)
                    {
                        start = new Point3(0, 0);
                        subpath = CreateSubpath(start);
                    }

                    for (int i = 0; i < values.Length; i += 2)
                    {
                        Point3 end = new Point3(values[i] - origin.GetX(), values[i + 1] - origin.GetY());

                        // This command always uses the vertical-first control points, without
                        // alternating.
                        subpath.AddCubic(new Point3(start.GetX(), start.GetY() + (end.GetY() - start.GetY()) * BezierControlFactor), new Point3(end.GetX() - (end.GetX() - start.GetX()) * BezierControlFactor, end.GetY()), end);

                        start = end;
                    }
                }
            }

            // Flags set after the last group end still apply to the trailing subpaths.
            ApplyPathFlags(last_path_index, is_clip, is_do_not_draw);
        }
    }

    private sealed partial class ReaderContext
    {
        /// <summary>
        /// Cursor over one paragraph element: root is the element, current is the node being
        /// visited, and pendingNodes holds nodes to return to. It gathers character, mark, list,
        /// paragraph, style and note data for ReadStyledBlock.
        /// </summary>
        private NodeCollector owner;
        private XElement root;
        private XNode current;
        private Stack<XNode> pendingNodes;
        private ViewSettings characterFormat;
        private ViewSettings markFormat;
        private ListState listState;
        private CharacterFormat2 paragraphFormat;
        private InlineState inlineState;
        private BlockStyle style;
        private BlockStyle inheritedStyle;
        private NoteInfo note;
        private XElement pendingElement;

        /// <summary>
        /// MoveNext is called only after every field is initialized, so the cursor advances from
        /// the root with a complete context.
        /// </summary>
        public ReaderContext(NodeCollector owner, XElement element,
            BlockStyle style)
        {
            this.owner = owner;
            root = element;
            current = element;
            this.style = style;

            characterFormat = new ViewSettings();
            paragraphFormat = new CharacterFormat2();
            inlineState = new InlineState();

            pendingNodes = new Stack<XNode>();
            pendingElement = null;

            note = null;
            MoveNext();
        }

        /// <summary>
        /// Paragraphs read without a block style pass null for it.
        /// </summary>
        public ReaderContext(NodeCollector owner, XElement element) : this(owner, element, null)
        {
        }

    }

    private sealed partial class StyleContext
    {
        /// <summary>
        /// Cursor over a block container element such as a body, a cell or a part root.
        /// cellProperties and blockStyle stay null until found, and ReadTable relies on a null
        /// cell-properties result to mean none were found.
        /// </summary>
        private NodeCollector owner;
        private XElement root;
        private XNode current;
        private Stack<XNode> pendingNodes;
        private CellProperties cellProperties;
        private BlockStyle blockStyle;

        public StyleContext(NodeCollector owner, XElement element)
        {
            this.owner = owner;
            root = element;
            current = element;

            cellProperties = null;
            blockStyle = null;

            pendingNodes = new Stack<XNode>();
            MoveNext();
        }

    }

    private sealed partial class SectionContext
    {
        /// <summary>
        /// Cursor over a table row. rowFormat always exists, while graphicsState stays null unless
        /// row-level settings are found, and ReadTable checks it before copying borders and padding
        /// to cells.
        /// </summary>
        private NodeCollector owner;
        private XElement root;
        private XNode current;
        private Stack<XNode> pendingNodes;
        private ListFormat rowFormat;
        private ImageGraphicsState graphicsState;

        public SectionContext(NodeCollector owner, XElement element)
        {
            this.owner = owner;
            root = element;
            current = element;

            rowFormat = new ListFormat();
            graphicsState = null;

            pendingNodes = new Stack<XNode>();
            MoveNext();
        }

    }

    private sealed partial class TableContext
    {
        /// <summary>
        /// Cursor over a table element. graphicsState and styleState are created up front, so
        /// ReadTable can clone the graphics state without a null check.
        /// </summary>
        private NodeCollector owner;
        private XElement root;
        private XNode current;
        private Stack<XNode> pendingNodes;
        private ImageGraphicsState graphicsState;
        private TableStyleState styleState;

        public TableContext(NodeCollector owner, XElement element)
        {
            this.owner = owner;
            root = element;
            current = element;

            graphicsState = new ImageGraphicsState();
            styleState = new TableStyleState();

            pendingNodes = new Stack<XNode>();
            MoveNext();
        }
    }
}

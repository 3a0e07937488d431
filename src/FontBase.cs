/*
 * Turns a font dictionary into a normalized font name, a code-to-glyph map, scaled metrics and
 * glyph widths for text layout. Create reads the dictionary's subtype name and builds one of four
 * subclasses, whose constructors run through FontBase's constructor to clean the name. After that,
 * Create derives the width scales from the subclass's Program and CharMap. The subclasses fill
 * their fields with BuildCharMap and ApplyMetrics. GetWidth, GetScaledMetric and the Scale methods
 * then read that shared state, so those fields need to be set before Create returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Exception type carrying a message, for reporting font data that cannot be parsed.
/// </summary>
sealed internal class FontParseException : Exception {
    internal FontParseException(string message) : base(message) {}
    internal FontParseException() {}
}
#pragma warning disable 1591

internal abstract class FontBase
{
    /// <summary>
    /// Selector codes accepted by GetScaledMetric, where any other code yields 0. SpaceCode is the
    /// character code Create uses to look up the space width.
    /// </summary>
    private const int AscentMetric = 1;
    private const int CapHeightMetric = 2;
    private const int DescentMetric = 3;
    private const int AngleMetric = 4;
    private const int BBoxLeftMetric = 5;
    private const int BBoxBottomMetric = 6;
    private const int BBoxRightMetric = 7;
    private const int BBoxTopMetric = 8;
    private const int SpaceCode = 32;

    /// <summary>
    /// The font's own dictionary, kept from the constructor argument for use by subclasses.
    /// </summary>
    protected Host Dictionary;
    protected Host FallbackDictionary;

    protected String CleanName;
    protected String RawName;

    protected CharacterMap CharMap;

    /// <summary>
    /// Source of per-character widths, read through GetProgram by GetWidth and Create.
    /// </summary>
    protected FontMetrics Program = null;
    /// <summary>
    /// Widths keyed by glyph id, which GetWidth returns before it asks Program.
    /// </summary>
    protected Dictionary<int, float> WidthCache = new Dictionary<int, float>();
    protected float? DefaultWidth = null;

    /// <summary>
    /// Metric defaults stay in force until ApplyMetrics or Create replaces them. They are in the
    /// same units as widths divided by 1000, so 0.600 means 600 font units.
    /// </summary>
    protected float WidthScale = 0.600f;
    protected float AltWidthScale = 0.600f;
    protected float Ascent = 0.800f;
    protected float CapHeight = 0.700f;
    protected float Descent = -0.200f;
    protected float FontAngle = 0f;
    protected float BBoxLeft = -0.050f;
    protected float BBoxBottom = -0.200f;
    protected float BBoxRight = 0.100f;
    protected float BBoxTop = 0.900f;

    protected bool IsBold = false;
    protected bool IsItalic = false;
    protected bool IsSymbolic = false;
    protected bool IsSerif = false;
    protected bool IsFixedPitch = false;

    /// <summary>
    /// Only the name is handled here, and the other fields keep their defaults for subclasses to
    /// fill. If the dictionary has no name entry, both names stay empty.
    /// </summary>
    protected FontBase(Host as_DictionaryBase) {
        this.RawName = this.CleanName = String.Empty;

        this.Dictionary = as_DictionaryBase;

        int index;

        ColorTables bthDictionary_PdfName = as_DictionaryBase.aiht(ColorTables.flp);
        if (null != bthDictionary_PdfName) {
            this.RawName = ColorTables.DecodeName(bthDictionary_PdfName.ToString());

            // Drops everything up to and including the first '+', so "ABCDEF+Arial" becomes
            // "Arial".
            index = this.RawName.IndexOf('+');
            if (index >= 0) {
                this.RawName = this.RawName.Remove(0, index + 1);
            }

            // CleanName starts as RawName with a space before each inner capital, so the tokens
            // below can be matched as separate words.
            this.CleanName = this.SplitWords(this.RawName);

            // Removes one token per pass and restarts, so repeated or mixed tokens all go. The
            // check order is fixed: the first two tokens mark italic, and the third marks bold.
            // The removal lengths 6, 7 and 4 are hard-coded, so they must match the table strings
            // they pair with.
            for (; ; ) {
                index = this.CleanName.IndexOf(StringTable.GetString2(1267799199), StringComparison.OrdinalIgnoreCase);
                if (index >= 0) {
                    this.CleanName = this.CleanName.Remove(index, 6);
                    this.IsItalic = true;
                } else {
                    index = this.CleanName.IndexOf(StringTable.GetString2(1267799178), StringComparison.OrdinalIgnoreCase);
                    if (index >= 0) {
                        this.CleanName = this.CleanName.Remove(index, 7);
                        this.IsItalic = true;
                    } else {
                        index = this.CleanName.IndexOf(StringTable.GetString2(1267799147), StringComparison.OrdinalIgnoreCase);
                        if (index >= 0) {
                            this.CleanName = this.CleanName.Remove(index, 4);
                            this.IsBold = true;
                        } else {
                            break;
                        }
                    }
                }
            }

            // Strips every hyphen, dash and comma variant one at a time, wherever it appears in
            // the name, until none is left.
            for (; ; ) {
                index = this.CleanName.IndexOfAny(new char[] {'-', ',', '–', '—', '‐', '﹘', '﹣', '－'});
                if (index >= 0) {
                    this.CleanName = this.CleanName.Remove(index, 1);
                } else {
                    break;
                }
            }

            this.CleanName = this.CleanName.Trim();

            // Looks up the name with all whitespace removed, behind a fixed table prefix. A
            // non-empty result replaces CleanName with its first entry, and an empty result keeps
            // the trimmed, spaced name.
            string[] words = FontSearchPaths.ahya(StringTable.GetString2(1267908391) + new String(this.CleanName.ToCharArray().Where(c => !Char.IsWhiteSpace(c)).ToArray()));
            if (words.Length > 0) {
                this.CleanName = words[0];
            }
        }
    }

    public String GetCleanName() {
        return this.CleanName;
    }

    public String GetRawName() {
        return this.RawName;
    }

    public FontMetrics GetProgram() {
        return this.Program;
    }

    /// <summary>
    /// Handles three kinds of value. A code value is read as bytes only when alps() holds. A name
    /// value maps to the first index CodeMapping gives for that glyph name. Anything else, and any
    /// lookup miss, yields 0.
    /// </summary>
    private int ReadCode(ColorImage bthCOSBase) {
        int mapped;

        if (bthCOSBase.abek()) {
            PdfStream bthCOSInteger = bthCOSBase as PdfStream;
            if (bthCOSInteger.alps()) {
                mapped = this.ReadCode(bthCOSInteger);
            } else {
                mapped = 0;
            }
        } else if (bthCOSBase.IsName()) {
            ColorTables bthCOSName = bthCOSBase as ColorTables;

            int[] indexes = CodeMapping.FromGlyphName(ColorTables.DecodeName(bthCOSName.ToString()));
            if (null != indexes && indexes.Length > 0) {
                mapped = indexes[0];
            } else {
                mapped = 0;
            }
        } else {
            mapped = 0;
        }

        return mapped;
    }

    /// <summary>
    /// Reads the bytes as a big-endian unsigned number. For example, 0x01 0x2C gives 1*256 + 44 =
    /// 300. With more than four bytes, the high bits shift out of the int.
    /// </summary>
    private int ReadCode(PdfStream as_COSInteger) {
        byte[] buf = as_COSInteger.__n085d2b813388c3d40397da8d();
        int result = 0;
        for (int i = 0; i < buf.Length; i++) {
            result = (result << 8) + buf[i];
        }
        return result;
    }

    /// <summary>
    /// Returns null for a null list. Otherwise the two ref values come back as the smallest and
    /// largest alja() seen across all source codes. If no codes are found, both end at 1 because of
    /// the clamp at the end.
    /// </summary>
    protected CharacterMap BuildCharMap(ContentStream as_IList, ref int as_Int32, ref int int32) {
        if (null == as_IList) {
            return null;
        }

        as_Int32 = Int32.MaxValue;
        int32 = 1;

        CharacterMap as_Hashtable = new CharacterMap();

        byte[] bthbuf = PageSource.ajwn(as_IList);
        ObjectReader cOSArray = new ObjectReader(new BitReader(bthbuf));

        ColorImage operands;
        // The loop stops once the first marker token has cleared recurse and the nesting count
        // returns to zero. It also stops when the reader runs out of tokens. Tokens before that
        // marker are still read.
        bool recurse = true;
        int recursions = 0;

        while (((recurse) || (recursions > 0)) && ((operands = cOSArray.aiid()) != null)) {
            // Only tokens whose abeh() is 200 are checked against the section keywords, and all
            // other tokens are skipped.
            if (operands.abeh() == 200) {
                if (operands.ToString().Equals(StringTable.GetString2(1267761459))) {
                    recurse = false;
                    ++recursions;
                } else if (operands.ToString().Equals(StringTable.GetString2(1267767886))) {
                    --recursions;
                } else if (operands.ToString().Equals(StringTable.GetString2(1268142893))) {
                    // Each entry in this section is a single source code followed by one target
                    // value, which is decoded by ReadCode(ColorImage). Entries repeat until the
                    // closing token, and a later entry for the same code overwrites an earlier
                    // one.
                    while (true) {
                        ColorImage bthCOSBase_Operands = cOSArray.aiid();
                        if (bthCOSBase_Operands.ToString().Equals(StringTable.GetString2(1268142867)))
                            break;
                        int index = this.ReadCode((PdfStream) bthCOSBase_Operands);
                        as_Int32 = Math.Min(as_Int32, bthCOSBase_Operands.alja());
                        int32 = Math.Max(int32, bthCOSBase_Operands.alja());
                        int rcid = this.ReadCode(cOSArray.aiid());
                        as_Hashtable[index] = rcid;
                    }
                } else if (operands.ToString().Equals(StringTable.GetString2(1268142851))) {
                    // Each entry is a start code, an end code and either an array or a start
                    // value. With an array, element i goes to start + i, and the array length sets
                    // the count. With a value, codes start..end get consecutive glyphs, so start
                    // 0x20, end 0x22 and value 5 give 0x20→5, 0x21→6 and 0x22→7.
                    while (true) {
                        ColorImage top = cOSArray.aiid();
                        if (top.ToString().Equals(StringTable.GetString2(1268145392)))
                            break;
                        int index = this.ReadCode((PdfStream) top);
                        as_Int32 = Math.Min(as_Int32, top.alja());
                        int32 = Math.Max(int32, top.alja());
                        int indexEnd = this.ReadCode((PdfStream) cOSArray.aiid());
                        ColorImage bthCOSBase_Second = cOSArray.aiid();
                        if (bthCOSBase_Second.abem()) {
                            ArrayObject bthCOSArray = (ArrayObject) bthCOSBase_Second;
                            for (int i = 0; i < bthCOSArray.Count(); ++i, ++index) {
                                int glyphCode = this.ReadCode(bthCOSArray[i]);
                                as_Hashtable[index] = glyphCode;
                            }
                        } else {
                            for (int glyphId = this.ReadCode(bthCOSBase_Second); index <= indexEnd; ++index, ++glyphId) {
                                as_Hashtable[index] = glyphId;
                            }
                        }
                    }
                } else if (operands.ToString().Equals(StringTable.GetString2(1268145383))) {
                    // Each entry is a single code mapped to a plain number, read with IntValue.
                    while (true) {
                        ColorImage bthCOSBase_Operands = cOSArray.aiid();
                        if (bthCOSBase_Operands.ToString().Equals(StringTable.GetString2(1268145364)))
                            break;
                        int index = this.ReadCode((PdfStream) bthCOSBase_Operands);
                        as_Int32 = Math.Min(as_Int32, bthCOSBase_Operands.alja());
                        int32 = Math.Max(int32, bthCOSBase_Operands.alja());
                        PdfNumber bthCOSNumber = cOSArray.aiid() as PdfNumber;
                        as_Hashtable[index] = bthCOSNumber.IntValue();
                    }
                } else if (operands.ToString().Equals(StringTable.GetString2(1268145339))) {
                    // Each entry is a range mapped to consecutive numbers starting at the given
                    // value. An end code below the start adds nothing.
                    while (true) {
                        ColorImage bthCOSBase_Operands = cOSArray.aiid();
                        if (bthCOSBase_Operands.ToString().Equals(StringTable.GetString2(1268145327)))
                            break;
                        int indexStart = this.ReadCode((PdfStream) bthCOSBase_Operands);
                        as_Int32 = Math.Min(as_Int32, bthCOSBase_Operands.alja());
                        int32 = Math.Max(int32, bthCOSBase_Operands.alja());
                        int indexEnd = this.ReadCode((PdfStream) cOSArray.aiid());
                        PdfNumber bthCOSNumber = cOSArray.aiid() as PdfNumber;
                        int glyphId = bthCOSNumber.IntValue();
                        for (int index = indexStart; index <= indexEnd; ++index, ++glyphId) {
                            as_Hashtable[index] = glyphId;
                        }
                    }
                }
            }
        }

        // Keeps the minimum from exceeding the maximum, which covers the case where the minimum is
        // still Int32.MaxValue.
        if (as_Int32 > int32)
            as_Int32 = int32;

        return as_Hashtable;
    }

    /// <summary>
    /// Every length is multiplied by scaling, and the angle is kept as is. A null dictionary leaves
    /// all metrics unchanged.
    /// </summary>
    protected void ApplyMetrics(Host as_DictionaryBase, float scaling) {
        if (null == as_DictionaryBase) {
            return;
        }

        PdfNumber bthCOSNumber;

        bthCOSNumber = as_DictionaryBase.GetNumber(ColorTables.fmu);
        if (null != bthCOSNumber) {
            this.CapHeight = bthCOSNumber.FloatValue() * scaling;
        }

        bthCOSNumber = as_DictionaryBase.GetNumber(ColorTables.fwa);
        if (null != bthCOSNumber) {
            this.FontAngle = bthCOSNumber.FloatValue();
        }

        ArrayObject bthCOSArray = as_DictionaryBase.GetArray(ColorTables.fsz);
        if (null != bthCOSArray) {
            this.BBoxLeft = bthCOSArray.GetNumber(0).FloatValue() * scaling;
            this.BBoxBottom = bthCOSArray.GetNumber(1).FloatValue() * scaling;
            this.BBoxRight = bthCOSArray.GetNumber(2).FloatValue() * scaling;
            this.BBoxTop = bthCOSArray.GetNumber(3).FloatValue() * scaling;

            // Swaps the edges so that left ≤ right and bottom ≤ top hold whatever order the array
            // used.
            if (this.BBoxLeft > this.BBoxRight) {
                float swap = this.BBoxLeft;
                this.BBoxLeft = this.BBoxRight;
                this.BBoxRight = swap;
            }

            if (this.BBoxBottom > this.BBoxTop) {
                float swap = this.BBoxBottom;
                this.BBoxBottom = this.BBoxTop;
                this.BBoxTop = swap;
            }
        }

        bthCOSNumber = as_DictionaryBase.GetNumber(ColorTables.fle);
        // If the entry is missing or zero, the ascent falls back to the box top. If the box top is
        // also 0, the current ascent stays.
        if (null == bthCOSNumber || bthCOSNumber.FloatValue() == 0) {
            this.Ascent = (this.BBoxTop != 0f) ? this.BBoxTop : this.Ascent;
        } else {
            this.Ascent = bthCOSNumber.FloatValue() * scaling;
        }

        bthCOSNumber = as_DictionaryBase.GetNumber(ColorTables.fpq);
        if (null == bthCOSNumber || bthCOSNumber.FloatValue() == 0) {
            this.Descent = (this.BBoxBottom != 0f) ? this.BBoxBottom : this.Descent;
        } else {
            // The descent is forced to be negative whatever its sign in the data. For example, 250
            // or -250 with a scaling of 0.001 both give -0.25. It has the same fallback to the box
            // bottom as the ascent.
            this.Descent = (-Math.Abs(bthCOSNumber.FloatValue())) * scaling;
        }

        bthCOSNumber = as_DictionaryBase.GetNumber(ColorTables.fst);
        if (null != bthCOSNumber) {
            // Bit 64 sets italic, 4 sets symbolic, 2 sets serif and 1 sets fixed pitch. The bits
            // are OR-ed in, so an italic flag found in the name is never cleared here.
            int flags = bthCOSNumber.IntValue();
            this.IsItalic |= ((flags & 64) != 0);
            this.IsSymbolic |= ((flags & 4) != 0);
            this.IsSerif |= ((flags & 2) != 0);
            this.IsFixedPitch |= ((flags & 1) != 0);
        }
    }

    /// <summary>
    /// Multiplies the stored metric by scaling, except for the angle, which is returned raw.
    /// </summary>
    public float GetScaledMetric(int glyphCode, float scaling) {
        switch (glyphCode) {
            case AscentMetric:
                return this.Ascent * scaling;
            case CapHeightMetric:
                return this.CapHeight * scaling;
            case DescentMetric:
                return this.Descent * scaling;
            case AngleMetric:
                return this.FontAngle;
            case BBoxLeftMetric:
                return this.BBoxLeft * scaling;
            case BBoxBottomMetric:
                return this.BBoxBottom * scaling;
            case BBoxRightMetric:
                return this.BBoxRight * scaling;
            case BBoxTopMetric:
                return this.BBoxTop * scaling;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Order of lookup is the cache, then Program's widths for wid, then the default width. From
    /// Program, element 1 is divided by 1000, so 500 gives 0.5. A null wid or null width array goes
    /// straight to the default.
    /// </summary>
    public float GetWidth(int gid, int? wid) {
        if (this.WidthCache.ContainsKey(gid)) {
            return this.WidthCache[gid];
        }

        if (wid != null) {
            int[] widths = this.GetProgram().CharacterWidths((int) wid);
            if (widths != null) {
                return widths[1] / 1000f;
            }
        }

        return this.GetDefaultWidth();
    }

    public float GetDefaultWidth() {
        // Uses 0.6 when no default width has been set.
        return this.DefaultWidth != null ? (float) this.DefaultWidth : 0.6f;
    }

    public float GetBoxHeight(float scaling) {
        return this.GetScaledMetric(BBoxTopMetric, scaling) - this.GetScaledMetric(BBoxBottomMetric, scaling);
    }

    /// <summary>
    /// Replaces a zero scale with the default width and stores it, so the change lasts for later
    /// calls.
    /// </summary>
    public float ScaleWidth(float scaling) {
        if (this.WidthScale == 0f) {
            this.WidthScale = this.GetDefaultWidth();
        }
        return this.WidthScale * scaling;
    }

    public float ScaleAltWidth(float scaling) {
        if (this.AltWidthScale == 0f) {
            this.AltWidthScale = this.GetDefaultWidth();
        }
        return this.AltWidthScale * scaling;
    }

    /// <summary>
    /// Base version decodes nothing, returning an empty string and null advances. Subclasses
    /// override it.
    /// </summary>
    public virtual String DecodeText(byte[] buffer, out float[] advances) {
        advances = null;
        return String.Empty;
    }

    /// <summary>
    /// Puts a space before every uppercase letter except the first character, so "TimesNewRoman"
    /// becomes "Times New Roman" and "ABC" becomes "A B C". Null or empty input is returned
    /// unchanged.
    /// </summary>
    private string SplitWords(string name) {
        if (String.IsNullOrEmpty(name)) {
            return name;
        }

        StringBuilder builder = new StringBuilder();
        foreach (char ch in name) {
            if (Char.IsUpper(ch) && builder.Length > 0) {
                builder.Append(' ');
            }
            builder.Append(ch);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Returns null for an unrecognized subtype. Both scales come from the width of code 32, and
    /// the call to GetProgram has no null check, so each subclass constructor has to leave Program
    /// set.
    /// </summary>
    public static FontBase Create(Host as_DictionaryBase, DocumentModel oos_Document, RenderOptions cIR) {
        FontBase cNJ;
        ColorTables bthCOSName_Subtype = as_DictionaryBase.aiht(ColorTables.gfy);

        cNJ = null;
        if (ColorTables.ghy.Equals(bthCOSName_Subtype)) {
            cNJ = new PlainFont(as_DictionaryBase);
        } else if (ColorTables.gho.Equals(bthCOSName_Subtype)) {
            cNJ = new CompositeFont(as_DictionaryBase, oos_Document, cIR);
        } else if (ColorTables.ghx.Equals(bthCOSName_Subtype)) {
            cNJ = new Type3Font(as_DictionaryBase, oos_Document, cIR);
        } else if (ColorTables.gia.Equals(bthCOSName_Subtype)) {
            cNJ = new EmbeddedFont(as_DictionaryBase);
        }

        if (null != cNJ) {
            cNJ.WidthScale = cNJ.GetProgram().GetCharacterWidth(SpaceCode) / 1000f;
            cNJ.AltWidthScale = cNJ.WidthScale;

            // Symbolic fonts and empty maps skip this step and keep the Program-based scale.
            // Otherwise the first map entry whose adrb() equals 32 supplies a glyph for GetWidth.
            // A nonzero width replaces AltWidthScale, and the search stops at that entry either
            // way.
            if (!cNJ.IsSymbolic && cNJ.CharMap != null && cNJ.CharMap.GetCount() > 0) {
                CharacterMap.CharacterMapEntry enumeration = cNJ.CharMap.alrq();
                while (enumeration.adrf()) {
                    CharacterMap.CharacterMapCursor variant = enumeration.alrv();
                    if (variant.adrb() == SpaceCode) {
                        float width = cNJ.GetWidth(variant.adra(), SpaceCode);
                        if (width != 0f) {
                            cNJ.AltWidthScale = width;
                        }
                        break;
                    }
                }
            }
        }

        return cNJ;
    }
}
#pragma warning restore 1591

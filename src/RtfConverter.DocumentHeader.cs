/*
 * Reads page size, margins, orientation, fonts and colors out of an RTF header by scanning raw
 * bytes, and merges font and color tables. ParseGroup walks one group byte by byte. It stores page
 * and margin numbers in the FormatState and hands the font and color tables to ParseFontTable and
 * ParseColorTable. It drops the style sheet and the \rtf word and copies every other byte to its
 * result. AssignIndexes and MergeColorTable renumber incoming font and color entries so they
 * follow an existing list, and the remaining types hold default settings for fonts, borders, page
 * layout and measurements.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Net;

internal sealed partial class RtfConverter
{
    /// <summary>
    /// The loop starts at 1, so the byte at index 0 is never examined or copied. Each matched
    /// control word leaves i on its last consumed byte, so the loop's increment steps past it.
    /// Table groups are removed from the output together with the '{' copied just before them, and
    /// the final '}' is trimmed at the end.
    /// </summary>
    private TextBuffer2 ParseGroup(TextBuffer2 source, ArrayList fonts, ArrayList colors, ArrayList styles, FormatState state)
    {
        TextBuffer2 result = new TextBuffer2();
        byte[] data = source.Buffer;
        for (int i = 1; i < source.Length; i++)
        {
            if (data[i] == '\\' && data[i + 1] == 'p' && data[i + 2] == 'a' && data[i + 3] == 'p' && data[i + 4] == 'e' && data[i + 5] == 'r' && data[i + 6] == 'w' && IsDelimiter(data[i + 7]))
            {
                i += 7;
                // Example: for \paperw12240 the index moves onto the 1, and ReadNumber returns
                // 12240 and leaves i on the final 0. If no digits follow the word, the width
                // becomes -1.
                state.PageWidth = ReadNumber(data, ref i);
            }
            else if (data[i] == '\\' && data[i + 1] == 'p' && data[i + 2] == 'a' && data[i + 3] == 'p' && data[i + 4] == 'e' && data[i + 5] == 'r' && data[i + 6] == 'h' && IsDelimiter(data[i + 7]))
            {
                i += 7;
                state.PageHeight = ReadNumber(data, ref i);
            }
            else if (data[i] == '\\' && data[i + 1] == 'm' && data[i + 2] == 'a' && data[i + 3] == 'r' && data[i + 4] == 'g' && data[i + 5] == 'l' && IsDelimiter(data[i + 6]))
            {
                i += 6;
                state.MarginLeft = ReadNumber(data, ref i);
            }
            else if (data[i] == '\\' && data[i + 1] == 'm' && data[i + 2] == 'a' && data[i + 3] == 'r' && data[i + 4] == 'g' && data[i + 5] == 't' && IsDelimiter(data[i + 6]))
            {
                i += 6;
                state.MarginTop = ReadNumber(data, ref i);
            }
            else if (data[i] == '\\' && data[i + 1] == 'm' && data[i + 2] == 'a' && data[i + 3] == 'r' && data[i + 4] == 'g' && data[i + 5] == 'r' && IsDelimiter(data[i + 6]))
            {
                i += 6;
                state.MarginRight = ReadNumber(data, ref i);
            }
            else if (data[i] == '\\' && data[i + 1] == 'm' && data[i + 2] == 'a' && data[i + 3] == 'r' && data[i + 4] == 'g' && data[i + 5] == 'b' && IsDelimiter(data[i + 6]))
            {
                i += 6;
                state.MarginBottom = ReadNumber(data, ref i);
            }
            else if (data[i] == '\\' && data[i + 1] == 'l' && data[i + 2] == 'a' && data[i + 3] == 'n' && data[i + 4] == 'd' && data[i + 5] == 's' && data[i + 6] == 'c' && data[i + 7] == 'a' && data[i + 8] == 'p' && data[i + 9] == 'e' && IsDelimiter(data[i + 10]))
            {
                // Moving 9 leaves i on the final e, so the loop's increment lands on the delimiter
                // after the word.
                i += 9;
                state.Landscape = true;
            }
            else if (data[i] == '\\' && data[i + 1] == 'f' && data[i + 2] == 'o' && data[i + 3] == 'n' && data[i + 4] == 't' && data[i + 5] == 't' && data[i + 6] == 'b' && data[i + 7] == 'l' && IsDelimiter(data[i + 8]))
            {
                // FindGroupEnd starts with one open brace, standing for the '{' before \fonttbl,
                // so end is the index of the '}' that closes the table. The copied range runs from
                // the backslash up to, but not including, that brace.
                int end = FindGroupEnd(data, i);
                TextBuffer2 fontTable = new TextBuffer2();
                fontTable.Append(source, i, end - i);
                ParseFontTable(fontTable, fonts);
                // Setting i to the closing brace lets the loop's increment skip it. TrimTrailing
                // then removes the '{' copied just before the control word, so the whole table
                // group disappears from the result.
                i = end;
                TrimTrailing(result, (byte)'{');
            }
            else if (data[i] == '\\' && data[i + 1] == 'c' && data[i + 2] == 'o' && data[i + 3] == 'l' && data[i + 4] == 'o' && data[i + 5] == 'r' && data[i + 6] == 't' && data[i + 7] == 'b' && data[i + 8] == 'l')
            {
                // \colortbl is matched without a delimiter check after the word. Apart from that
                // it is handled like the font table.
                int end = FindGroupEnd(data, i);
                TextBuffer2 colorTable = new TextBuffer2();
                colorTable.Append(source, i, end - i);
                ParseColorTable(colorTable, colors);
                i = end;
                TrimTrailing(result, (byte)'{');
            }
            else if (data[i] == '\\' && data[i + 1] == 's' && data[i + 2] == 't' && data[i + 3] == 'y' && data[i + 4] == 'l' && data[i + 5] == 'e' && data[i + 6] == 's' && data[i + 7] == 'h' && data[i + 8] == 'e' && data[i + 9] == 'e' && data[i + 10] == 't' && IsDelimiter(data[i + 11]))
            {
                // The style sheet is not parsed, and its group is removed from the output in the
                // same way as the tables.
                i = FindGroupEnd(data, i);
                TrimTrailing(result, (byte)'{');
            }
            else if (data[i] == '\\' && data[i + 1] == 'r' && data[i + 2] == 't' && data[i + 3] == 'f' && IsDelimiter(data[i + 4]))
            {
                // Only one digit after \rtf is consumed. With \rtf1, i lands on the 1 and the
                // increment skips it; otherwise i stays on the f and the following delimiter is
                // copied.
                if (ClassifyChar(data[i + 4]) == 1)
                {
                    i += 4;
                }
                else
                {
                    i += 3;
                }
            }
            else
            {
                result.Append(data[i]);
            }
        }
        // Removes everything from the last '}' onward, which drops the group's closing brace.
        TrimTrailing(result, (byte)'}');
        return result;
    }

    /// <summary>
    /// Gives each added entry a number above every existing one and writes the combined list to
    /// result. Example: existing indexes 0, 2 and 1 give a maximum of 2, so the added entries get 3
    /// and 4; with no existing entries, numbering starts at 1. NewIndex is also written onto each
    /// added entry, and result receives new GroupEntry objects built from it and the name.
    /// </summary>
    private void AssignIndexes(ArrayList existing, ArrayList added, ArrayList result)
    {
        int nextIndex = 0;
        if (existing.Count > 0)
        {
            nextIndex = ((GroupEntry)existing[0]).Index;
        }
        for (int i = 0; i < existing.Count; i++)
        {
            if (nextIndex < ((GroupEntry)existing[i]).Index)
            {
                nextIndex = ((GroupEntry)existing[i]).Index;
            }
        }
        nextIndex++;
        for (int i = 0; i < added.Count; i++)
        {
            ((GroupEntry)added[i]).NewIndex = nextIndex;
            nextIndex++;
        }
        for (int i = 0; i < existing.Count; i++)
        {
            result.Add(existing[i]);
        }
        for (int i = 0; i < added.Count; i++)
        {
            GroupEntry entry = new GroupEntry(((GroupEntry)added[i]).NewIndex, ((GroupEntry)added[i]).Name);
            result.Add(entry);
        }
    }

    /// <summary>
    /// Appends the existing colors, then for each added color either reuses a matching entry or
    /// appends a new one, storing the chosen index in the added entry's MappedIndex. The search
    /// also covers colors appended earlier in this call, so duplicates in added share one index.
    /// Example: existing red at 0 and blue at 1, with added blue and green, map blue to 1 and
    /// append green at 2.
    /// </summary>
    private void MergeColorTable(ArrayList existing, ArrayList added, ArrayList result)
    {
        for (int i = 0; i < existing.Count; i++)
        {
            result.Add(existing[i]);
        }
        // New entries are numbered from the existing count, so an index equals its list position
        // only when the existing indexes run 0, 1, 2 in order.
        int count = result.Count;
        for (int i = 0; i < added.Count; i++)
        {
            ColorEntry2 addedEntry = (ColorEntry2)added[i];
            int j = 0;
            bool found = false;
            for (; j < result.Count; j++)
            {
                if (((ColorEntry2)result[j]).Color == addedEntry.Color)
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                addedEntry.MappedIndex = ((ColorEntry2)result[j]).Index;
            }
            else
            {
                ColorEntry2 entry = new ColorEntry2();
                entry.Index = count;
                // The new color is rebuilt from its red, green and blue components only, so it is
                // fully opaque and carries no color name.
                entry.Color = Color.FromArgb(addedEntry.Color.R, addedEntry.Color.G, addedEntry.Color.B);
                addedEntry.MappedIndex = entry.Index;
                result.Add(entry);
                count++;
            }
        }
    }

    /// <summary>
    /// Collects one GroupEntry for each \fN in the table. After ReadNumber, i sits on the last
    /// digit, and the extra increment moves to the byte after the number. FindGroupEnd then finds
    /// the '}' closing that font's own group, so {\f0\fnil Arial;} gives index 0 and name \fnil
    /// Arial;. Scanning resumes inside the name, where words such as \fnil do not match because no
    /// delimiter follows the f.
    /// </summary>
    private void ParseFontTable(TextBuffer2 source, ArrayList fonts)
    {
        byte[] data = source.Buffer;
        for (int i = 0; i < source.Length; i++)
        {
            if (data[i] == '\\' && data[i + 1] == 'f' && IsDelimiter(data[i + 2]))
            {
                i += 2;
                int index = ReadNumber(data, ref i);
                i++;
                GroupEntry entry = new GroupEntry(index);
                int end = FindGroupEnd(data, i);
                entry.Name.Append(source, i, end - i);
                fonts.Add(entry);
            }
        }
    }

    /// <summary>
    /// Builds colors from \redN\greenN\blueN runs and emits one entry at every ';', then resets the
    /// components to 0. A lone ';' therefore becomes an entry of 0, 0, 0 at the next index.
    /// </summary>
    private void ParseColorTable(TextBuffer2 source, ArrayList colors)
    {
        byte[] data = source.Buffer;
        int red = 0;
        int green = 0;
        int blue = 0;
        int index = 0;
        for (int i = 0; i < source.Length; i++)
        {
            if (data[i] == '\\')
            {
                if (data[i + 1] == 'r' && data[i + 2] == 'e' && data[i + 3] == 'd' && IsDelimiter(data[i + 4]))
                {
                    i += 4;
                    red = ReadNumber(data, ref i);
                    // The fixed jumps assume the three words follow each other with no spaces.
                    // From the last red digit, 7 bytes pass \green onto its first digit and 6 pass
                    // \blue. Example: \red255\green0\blue0; gives 255, 0, 0.
                    i += 7;
                    green = ReadNumber(data, ref i);
                    i += 6;
                    blue = ReadNumber(data, ref i);
                }
            }
            if (data[i] == ';')
            {
                ColorEntry2 entry = new ColorEntry2();
                entry.Index = index;
                entry.Color = Color.FromArgb(red, green, blue);
                colors.Add(entry);
                red = 0;
                green = 0;
                blue = 0;
                index++;
            }
        }
    }

    /// <summary>
    /// Shortens the buffer from the end until it has removed the last occurrence of value and
    /// everything after it. Index 0 is never checked, so if value is not found the buffer is cut to
    /// one byte. The return value is always 0.
    /// </summary>
    private int TrimTrailing(TextBuffer2 buffer, byte value)
    {
        for (int i = buffer.Length - 1; i > 0; i--)
        {
            if (buffer.Buffer[i] == value)
            {
                buffer.Length = i;
                break;
            }
            buffer.Length--;
        }
        return 0;
    }

    /// <summary>
    /// Parses the decimal digits starting at index and leaves index on the last digit, so the
    /// caller's loop increment moves past the number. Returns -1 without moving index when the
    /// first byte is not a digit.
    /// </summary>
    private int ReadNumber(byte[] data, ref int index)
    {
        int length = 0;
        int number = 0;
        if (!(data[index] >= '0' && data[index] <= '9'))
        {
            return -1;
        }
        while (data[index + length] >= '0' && data[index + length] <= '9')
        {
            number *= 10;
            number += data[index + length] - '0';
            length++;
        }
        index += length - 1;
        return number;
    }

    /// <summary>
    /// Returns the index of the '}' that closes the group already open at start, counting only
    /// braces not preceded by a backslash. Counting starts at one open brace, so nested pairs
    /// balance out. If the array ends first, the result is data.Length; the scan uses the whole
    /// backing array rather than a logical length.
    /// </summary>
    private int FindGroupEnd(byte[] data, int start)
    {
        int opened = 1;
        int closed = 0;
        int i = start;
        while (opened != closed && i < data.Length)
        {
            i++;
            if (i > data.Length - 1)
            {
                break;
            }
            if (data[i - 1] != '\\' && data[i] == '}')
            {
                closed++;
            }
            if (data[i - 1] != '\\' && data[i] == '{')
            {
                opened++;
            }
        }
        return i;
    }

    /// <summary>
    /// True for bytes that can end a control word name: space, brace, backslash, CR, LF, NUL or a
    /// digit. The digit case lets a numeric parameter follow the word directly.
    /// </summary>
    private bool IsDelimiter(byte value)
    {
        return value == ' ' || value == '{' || value == '}' || value == '\\' || value == '\r' || value == '\n' || value == 0
            || (value >= '0' && value <= '9');
    }

    /// <summary>
    /// Sorts the same byte set as IsDelimiter into kinds: 0 for a separator, 1 for a digit and -1
    /// for anything else.
    /// </summary>
    private int ClassifyChar(byte value)
    {
        if (value == ' ' || value == '{' || value == '}' || value == '\\' || value == '\r' || value == '\n' || value == 0)
        {
            return 0;
        }
        if (value >= '0' && value <= '9')
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// Pairs a name with an image and owns the image. Dispose disposes the image at most once. The
    /// finalizer path only marks the object disposed and leaves the image alone.
    /// </summary>
    public sealed class CachedItem : IDisposable
    {
        private bool disposed = false;
        private string name = string.Empty;
        private Image image = null;

        internal CachedItem(string name, Image image)
        {
            this.image = image;
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        public Image GetImage()
        {
            return image;
        }

        /// <summary>
        /// Object dispose
        /// </summary>
        public void Dispose()
        {
            ReleaseResources(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CachedItem()
        {
            ReleaseResources(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        private void ReleaseResources(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (GetImage() != null)
                    {
                        GetImage().Dispose();
                    }
                }
            }
            disposed = true;
        }
    }

    public sealed partial class FontSettings
    {
        private float fontSize;
        private string fontName;

        /// <summary>
        /// Defaults are a size of 10 and a name taken from the string table.
        /// </summary>
        internal FontSettings()
        {
            fontName = StringTable.GetString2(1267805393);
            fontSize = 10F;
        }
    }

    public sealed partial class BorderFormat
    {
        internal string label;
        private float topMargin;
        private float bottomMargin;
        private string caption;
        private ConversionMode unit;
        private DocumentLayout.Measurement leftOffset;
        private DocumentLayout.Measurement rightOffset;

        /// <summary>
        /// Measurement's constructor passes 10 to SetValue, so both offsets are set to 0 after they
        /// are created.
        /// </summary>
        public BorderFormat()
        {
            label = string.Empty;
            topMargin = 0F;
            bottomMargin = 0F;
            caption = string.Empty;
            unit = default(ConversionMode);
            leftOffset = new DocumentLayout.Measurement();
            rightOffset = new DocumentLayout.Measurement();
            GetLeftOffset().SetValue(0F);
            GetRightOffset().SetValue(0F);
        }
    }

    public sealed partial class OptionsReader2
    {
        private bool isEnabled = false;

        public OptionsReader2()
        {
        }
    }

    public sealed partial class Authenticator
    {
        private int level;

        internal Authenticator()
        {
            Reset();
        }
    }

    public sealed partial class DocumentLayout
    {
        private PageSize size;
        private PageCounter pageNumber;
        private Measurement leftMargin;
        private Measurement rightMargin;
        private Measurement topMargin;
        private Measurement bottomMargin;
        private string title;
        private BorderFormat header;
        private BorderFormat footer;
        private PageFrame frame;

        /// <summary>
        /// Each Measurement starts at 10 from its own constructor. The last call applies 5 through
        /// GetMargin once all parts exist.
        /// </summary>
        public DocumentLayout()
        {
            pageNumber = new PageCounter();
            size = new PageSize();
            leftMargin = new Measurement();
            rightMargin = new Measurement();
            topMargin = new Measurement();
            bottomMargin = new Measurement();
            header = new BorderFormat();
            footer = new BorderFormat();
            frame = new PageFrame();
            GetMargin().SetValue(5F);
        }

        public sealed class PageFrame
        {
            private UnitType units;
            private FontSettings fontStyle;
            private string fontFamily;
            private Anchor verticalAlign;
            private Anchor horizontalAlign;
            private Measurement topInset;
            private Measurement bottomInset;

            /// <summary>
            /// Defaults to bottom-left anchoring, and both insets go through Reset after creation.
            /// </summary>
            internal PageFrame()
            {
                units = default(UnitType);
                fontStyle = new FontSettings();
                fontFamily = StringTable.GetString2(1267852917);
                verticalAlign = Anchor.Bottom;
                horizontalAlign = Anchor.Left;
                topInset = new Measurement();
                topInset.Reset();
                bottomInset = new Measurement();
                bottomInset.Reset();
            }
        }

        public sealed class PageCounter
        {
            internal int count;

            public PageCounter()
            {
                count = 0;
            }
        }

        public sealed partial class PageSize
        {
            internal Measurement width;
            internal Measurement height;

            /// <summary>
            /// Both measurements are created before SetDefaults is called.
            /// </summary>
            internal PageSize()
            {
                height = new Measurement();
                width = new Measurement();
                SetDefaults();
            }

            public Measurement Width
            {
                get
                {
                    return width;
                }
                set
                {
                    width = value;
                }
            }

            public Measurement Height
            {
                get
                {
                    return height;
                }
                set
                {
                    height = value;
                }
            }
        }

        public sealed partial class Measurement
        {
            private float pointsPerMm;
            private float mmPerInch;
            internal double rawValue;

            /// <summary>
            /// 2.835 is 72 points per inch divided by 25.4 millimetres per inch, rounded. Every new
            /// measurement starts from SetValue(10).
            /// </summary>
            internal Measurement()
            {
                pointsPerMm = 2.835F;
                mmPerInch = 25.4F;
                SetValue(10F);
            }
        }
    }

    public sealed partial class PropertyBag
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string keyName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string valueText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float floatValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float? nullableFloat;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color colorValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color? nullableColor;

        /// <summary>
        /// Each Set overload is chosen by the static type of its argument, which is why the null
        /// and default values carry casts or nullable types. The fields are hidden from the
        /// debugger's display.
        /// </summary>
        public PropertyBag()
        {
            Set(StringTable.GetString2(1267805425));
            Set(12F);
            Set(Color.Black);
            SetText((string)null);
            Set(default(float?));
            Set(default(Color?));
        }
    }

    /// <summary>
    /// Delegate for web request customization
    /// </summary>
    /// <param name="webRequest">web request object</param>
    public delegate void RequestCallback(HttpWebRequest webRequest);

    /// <summary>
    /// Alignment enumeration
    /// </summary>
    public enum Anchor
    {
        /// <summary>
        /// Horizontal Left
        /// </summary>
        Left = 0,
        /// <summary>
        /// Horizontal Right
        /// </summary>
        Right = 1,
        /// <summary>
        /// Horizontal Center
        /// </summary>
        Center = 2,
        /// <summary>
        /// Horizontal Justify
        /// </summary>
        Justify = 3,
        /// <summary>
        /// Vertical Top
        /// </summary>
        Top = 4,
        /// <summary>
        /// Vertical Bottom
        /// </summary>
        Bottom = 5,
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = 6
    }
}

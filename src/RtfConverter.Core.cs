using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// The settings and the conversion pass of the HTML to rich-text converter: neu reads the HTML
/// tag by tag and writes the rich text, the table, picture and header/footer helpers of the other
/// parts doing their share.
/// </summary>
internal sealed partial class RtfConverter
{
    /// <summary>
    /// The text encodings that DetectFormat tells apart (in the order it tests them); Default is
    /// any other, or none detected. (A type of the converter's own: System.IO.Compression's enum of
    /// this name is another.)
    /// </summary>
    internal enum CompressionLevel
    {
        Fastest = 0,
        Maximum,
        Fast,
        High,
        Normal,
        Store,
        Default
    }

    /// <summary>The line end written after rich-text lines and log lines.</summary>
    private const string Caption = "\r\n";

    /// <summary>Marks where the header and the footer go until they are merged in.</summary>
    private const string HeaderSlot = "\\hfslotheader ";
    private const string FooterSlot = "\\hfslotfooter ";

    private readonly List<Exception> errors = new List<Exception>();
    private readonly DocumentLayout requestSettings = new DocumentLayout();
    private readonly OptionsReader2 responseSettings = new OptionsReader2();
    private CookieContainer cookies;
    private RequestCallback net;

    /// <summary>The width the text of a page has, in twips; tables are fitted to it.</summary>
    internal int MaxWidth = 9000;

    /// <summary>The width an HTML page is laid out at, in its own units; fixed widths scale from it.</summary>
    internal int MaxHeight = 12000;

    /// <summary>Whether the pass logs to DefaultRoot.</summary>
    internal bool IsDirty;

    /// <summary>The log file.</summary>
    internal string DefaultRoot = string.Empty;

    /// <summary>The folder or address the HTML came from; relative picture paths start there.</summary>
    internal string Location = string.Empty;

    /// <summary>Whether stated column widths are kept (else columns are spread evenly).</summary>
    internal bool AutoReset = true;

    /// <summary>Whether cell backgrounds are written.</summary>
    internal bool StrictMode = true;

    /// <summary>Whether pictures may be fetched from the web.</summary>
    internal bool AllowEmpty;

    /// <summary>Whether a header or footer part is being converted (not the body).</summary>
    internal bool IsRunning;

    internal OutputFormat Output = OutputFormat.Ansi;

    internal CellLayoutMode Layout = CellLayoutMode.Table;

    /// <summary>The language the document is marked with (a Windows LCID).</summary>
    internal int Language = 1033;

    /// <summary>A second option set: on, a blank line goes between the body and the header/footer.</summary>
    internal OptionsReader2 OptionsReader = new OptionsReader2();

    /// <summary>The paragraph spacing that overrides the converted ones (-1: none).</summary>
    internal Authenticator Credentials = new Authenticator();

    private int timeout = 30000;
    private int cellPadding = -1;
    private bool fitTables = true;
    private bool fastMeasure;

    /// <summary>The text of the last conversion (null before the first).</summary>
    internal string LastError;

    internal RtfConverter()
    {
    }

    internal CookieContainer GetCookieContainer()
    {
        return cookies;
    }

    internal void SetCookieContainer(CookieContainer value)
    {
        cookies = value;
    }

    /// <summary>Milliseconds a picture download may take.</summary>
    internal int GetTimeout()
    {
        return timeout;
    }

    internal void SetTimeout(int value)
    {
        timeout = value;
    }

    /// <summary>The cell padding that overrides the tables' own (0 to 19), or -1 for none.</summary>
    internal int GetRetries()
    {
        return cellPadding;
    }

    internal void SetRetries(int value)
    {
        cellPadding = value;
    }

    /// <summary>Whether tables are fitted to the page width.</summary>
    internal bool IsTrusted()
    {
        return fitTables;
    }

    internal void SetTrusted(bool value)
    {
        fitTables = value;
    }

    /// <summary>Whether text widths are estimated from one sample width per font instead of measured.</summary>
    internal bool IsVerbose()
    {
        return fastMeasure;
    }

    internal void SetVerbose(bool value)
    {
        fastMeasure = value;
    }

    /// <summary>The failures met (pictures that did not load, parts that did not convert).</summary>
    internal List<Exception> GetErrors()
    {
        return errors;
    }

    /// <summary>The page setup with the header and footer parts.</summary>
    internal DocumentLayout GetRequestSettings()
    {
        return requestSettings;
    }

    /// <summary>On: the PDF glue uses free fonts instead of the core ones.</summary>
    internal OptionsReader2 GetResponseSettings()
    {
        return responseSettings;
    }

    /// <summary>The last conversion's text as bytes (one a character), or null.</summary>
    internal byte[] aiqd()
    {
        if (LastError == null)
        {
            return null;
        }
        byte[] data = new byte[LastError.Length];
        for (int i = 0; i < LastError.Length; i++)
        {
            data[i] = (byte)LastError[i];
        }
        return data;
    }

    /// <summary>The address of relative taken from the base address; on a bad address they are joined.</summary>
    private static string CombineUrl(string baseUrl, string relative)
    {
        try
        {
            return new Uri(new Uri(baseUrl), relative).ToString();
        }
        catch (UriFormatException)
        {
            return baseUrl + relative;
        }
    }

    /// <summary>
    /// Puts into directory the full path of relative ("..\" and ".\" resolved) taken from it.
    /// </summary>
    private void automaticLocation(TextBuffer2 directory, TextBuffer2 relative)
    {
        string combined;
        try
        {
            combined = Path.GetFullPath(Path.Combine(directory.akkw(), relative.akkw()));
        }
        catch (Exception)
        {
            combined = directory.akkw() + relative.akkw();
        }
        directory.akku();
        directory.wsw(combined);
    }

    private static bool IsNameByte(byte value)
    {
        return (value >= (byte)'a' && value <= (byte)'z') || (value >= (byte)'A' && value <= (byte)'Z') || (value >= (byte)'0' && value <= (byte)'9') || value == (byte)'-' || value == (byte)':' || value == (byte)'_';
    }

    /// <summary>
    /// Whether the tag name at index is name (ignoring case, and followed by no further name
    /// character); index moves past it when it is.
    /// </summary>
    private bool MatchToken(TextBuffer2 text, ref int index, TextBuffer2 name)
    {
        return MatchTokenText(text, ref index, name.akkw());
    }

    private bool MatchTokenText(TextBuffer2 text, ref int index, string name)
    {
        int length = name.Length;
        if (length == 0 || index + length > text.wsu)
        {
            return false;
        }
        for (int i = 0; i < length; i++)
        {
            if (char.ToLowerInvariant((char)text.wst[index + i]) != char.ToLowerInvariant(name[i]))
            {
                return false;
            }
        }
        if (index + length < text.wsu && IsNameByte(text.wst[index + length]))
        {
            return false;
        }
        index += length;
        return true;
    }

    private static readonly Dictionary<string, TagKind> TagNames = CreateTagNames();

    private static Dictionary<string, TagKind> CreateTagNames()
    {
        Dictionary<string, TagKind> names = new Dictionary<string, TagKind>(StringComparer.OrdinalIgnoreCase);
        foreach (TagKind kind in Enum.GetValues(typeof(TagKind)))
        {
            if (kind != TagKind.Unknown)
            {
                names[kind.ToString()] = kind;
            }
        }
        return names;
    }

    /// <summary>
    /// Reads the tag whose name starts at position (just after its '&lt;') into element: the
    /// element, whether it closes, and each attribute through the rule parser.
    /// </summary>
    private void ParseTagBody(ref ColorTable colors, TextBuffer2 text, int position, ref ElementList2 element)
    {
        element.Clear();
        int i = position;
        if (i < text.wsu && text.wst[i] == (byte)'/')
        {
            element.Closing = ClosingStyle.Closing;
            i++;
        }
        int nameStart = i;
        while (i < text.wsu && IsNameByte(text.wst[i]))
        {
            i++;
        }
        TagKind kind;
        element.jxv = TagNames.TryGetValue(Encoding.ASCII.GetString(text.wst, nameStart, i - nameStart), out kind) ? kind : TagKind.Unknown;
        while (i < text.wsu && text.wst[i] != (byte)'>')
        {
            byte value = text.wst[i];
            if (value == (byte)'/' && i + 1 < text.wsu && text.wst[i + 1] == (byte)'>')
            {
                if (element.Closing == ClosingStyle.Open)
                {
                    element.Closing = ClosingStyle.SelfClosing;
                }
                i++;
                continue;
            }
            if (!IsNameByte(value))
            {
                i++;
                continue;
            }
            TextBuffer2 name = new TextBuffer2(16);
            while (i < text.wsu && IsNameByte(text.wst[i]))
            {
                byte b = text.wst[i++];
                name.wsw(b >= (byte)'A' && b <= (byte)'Z' ? (byte)(b + 32) : b);
            }
            while (i < text.wsu && IsWhitespaceOrNewline(text.wst[i]))
            {
                i++;
            }
            TextBuffer2 attributeValue = new TextBuffer2(32);
            if (i < text.wsu && text.wst[i] == (byte)'=')
            {
                i++;
                while (i < text.wsu && IsWhitespaceOrNewline(text.wst[i]))
                {
                    i++;
                }
                if (i < text.wsu && (text.wst[i] == (byte)'"' || text.wst[i] == (byte)'\''))
                {
                    byte quote = text.wst[i++];
                    while (i < text.wsu && text.wst[i] != quote)
                    {
                        attributeValue.wsw(text.wst[i++]);
                    }
                    i++;
                }
                else
                {
                    while (i < text.wsu && text.wst[i] != (byte)'>' && !IsWhitespaceOrNewline(text.wst[i]))
                    {
                        attributeValue.wsw(text.wst[i++]);
                    }
                }
            }
            TextBuffer2 decoded = new TextBuffer2(attributeValue.wsu);
            decoded.wsw(WebUtility.HtmlDecode(attributeValue.akkw()));
            int pointer = 0;
            RuleParser.MatchRule(name, decoded, decoded, ref pointer, ref element, MatchMode.Attribute, ref colors);
        }
    }

    /// <summary>
    /// Works out the columns of a laid-out table: one CellStyle a column with the widest width
    /// (firstIndex) and minimum (unitLeft) of its one-column cells, a percentage taken of maxWidth.
    /// A cell over several columns widens them evenly when they are too narrow for it. Sets the
    /// table's minimum width (thirdIndex) and returns the sum of the column widths.
    /// </summary>
    private int neu(ParserState state, ref CellStyle[] columns, int maxWidth)
    {
        int count = FindMaxSpan(state);
        columns = new CellStyle[count];
        for (int i = 0; i < count; i++)
        {
            columns[i] = new CellStyle();
            columns[i].firstIndex = 0;
            columns[i].unitLeft = 0;
        }
        for (int row = 0; row < state.depth; row++)
        {
            for (int col = 1; col < state.cells[row, 0].mode + 1; col++)
            {
                CellStyle cell = state.cells[row, col];
                if (cell.count != 1 || cell.span < 1 || cell.span > count)
                {
                    continue;
                }
                CellStyle column = columns[cell.span - 1];
                int width = cell.firstIndex;
                if (cell.firstUnit == HorizontalAlign.Percent && cell.firstValue > 0f)
                {
                    width = (int)(cell.firstValue * maxWidth / 100f);
                }
                column.firstIndex = Math.Max(column.firstIndex, width);
                column.unitLeft = Math.Max(column.unitLeft, cell.unitLeft);
                if (cell.firstValue != -1f && (column.firstValue == -1f || cell.firstValue > column.firstValue))
                {
                    column.firstValue = cell.firstValue;
                    column.firstUnit = cell.firstUnit;
                }
            }
        }
        for (int row = 0; row < state.depth; row++)
        {
            for (int col = 1; col < state.cells[row, 0].mode + 1; col++)
            {
                CellStyle cell = state.cells[row, col];
                int start = cell.span - cell.count;
                if (cell.count <= 1 || start < 0 || cell.span > count)
                {
                    continue;
                }
                int covered = 0;
                for (int k = start; k < cell.span; k++)
                {
                    covered += columns[k].firstIndex;
                }
                if (cell.firstIndex > covered)
                {
                    int share = (cell.firstIndex - covered) / cell.count;
                    for (int k = start; k < cell.span; k++)
                    {
                        columns[k].firstIndex += share;
                    }
                }
            }
        }
        int total = 0;
        int minimum = 0;
        foreach (CellStyle column in columns)
        {
            total += column.firstIndex;
            minimum += column.unitLeft;
        }
        state.thirdIndex = minimum;
        return total;
    }
}

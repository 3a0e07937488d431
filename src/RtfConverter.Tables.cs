/*
 * Supports table layout in a converter that works on a raw byte buffer of HTML-style markup. It
 * resolves resource paths, allocates and clears the per-table width grids and cell styles held on
 * a ColumnSet, converts widths between percentage and absolute units capped at MaxWidth, and walks
 * table, row and cell tags to track nesting, blank out row and cell markup, and detect a border.
 * Grids are sized RowCount by ColumnCount + 2; ApplyCellSizes reads the column count from column 0
 * and data columns start at 1. AllocateTables needs Info.RowCount and Info.ColumnCount set first,
 * and ResetState sets both back to zero. The tag scanners move a shared position through ref
 * parameters.
 */
using System.IO;

internal sealed partial class RtfConverter
{
    string ResolvePath(string basePath, string source)
    {
        string fU, path;
        string addr = string.Empty;
        fU = source;

        if (fU.Length > 6 && ((fU[0] == 'h' || fU[0] == 'H') && (fU[1] == 't' || fU[1] == 'T') && (fU[2] == 't' || fU[2] == 'T') && (fU[3] == 'p' || fU[3] == 'P') && ((fU[4] == ':' && fU[5] == '/') && fU[6] == '/')))
            path = source;


        else if (basePath.Length > 6 && ((basePath[0] == 'h' || basePath[0] == 'H') && (basePath[1] == 't' || basePath[1] == 'T') && (basePath[2] == 't' || basePath[2] == 'T') && (basePath[3] == 'p' || basePath[3] == 'P') && ((basePath[4] == ':' && basePath[5] == '/') && basePath[6] == '/')))
        {
            // The base is a URL, so it is joined with CombineUrl rather than Path.Combine.
            addr = CombineUrl(basePath, source);
            path = addr;
        }
        else
            path = Path.Combine(basePath, source);

        return path;
    }

    /// <summary>
    /// Writes value into rows 0 to RowCount - 1 and columns 0 to ColumnCount. Grids from
    /// AllocateTables have ColumnCount + 2 columns, so the last column keeps its old content. For
    /// example, RowCount 2 and ColumnCount 3 write 8 of the 10 slots in a 2 by 5 grid.
    /// </summary>
    private void FillIntGrid(int[,] grid, SheetInfo sheet, int value)
    {
        int row = 0;

        for (; row < sheet.RowCount; row++)
        {
            int column = 0;

            // The bound is ColumnCount + 1, so slot 0 and every data column are written.
            for (; column < sheet.ColumnCount + 1; column += 1)
            {
                grid[row, column] = value;
            }
        }
    }

    /// <summary>
    /// Same fill as FillIntGrid for a float grid. The int value is widened to float on each store.
    /// </summary>
    private void FillFloatGrid(float[,] grid, SheetInfo sheet, int value)
    {
        int row = 0;

        for (; row < sheet.RowCount; row += 1)
        {
            int column = 0;

            for (; column < sheet.ColumnCount + 1; column += 1)
            {
                grid[row, column] = value;
            }
        }
    }

    /// <summary>
    /// Creates every per-table grid with one row per table row and ColumnCount + 2 columns,
    /// replacing any grids already held. A CellStyle is created for columns 0 through ColumnCount
    /// only, so the final column of Layout.cells stays null; the ?? in ComputeCellSpan covers that
    /// slot. Returns true on every path.
    /// </summary>
    private bool AllocateTables(ColumnSet columns)
    {
        columns.Weights = new float[columns.Info.RowCount, columns.Info.ColumnCount + 2];
        columns.MinWidths = CreateGrid(columns.Info.RowCount, (columns.Info.ColumnCount + 2));
        columns.MaxWidths = CreateGrid(columns.Info.RowCount, (columns.Info.ColumnCount + 2));
        columns.ColumnWidths = CreateGrid(columns.Info.RowCount, (columns.Info.ColumnCount + 2));
        columns.CellWidths = CreateGrid(columns.Info.RowCount, (columns.Info.ColumnCount + 2));
        // Slots are still null here; the loop below fills all but the last column.
        columns.Layout.cells = new CellStyle[columns.Info.RowCount, (columns.Info.ColumnCount + 2)];

        int row = 0;

        for (; row < columns.Info.RowCount; row++)
        {
            int column = 0;

            for (; column < columns.Info.ColumnCount + 1; column++)
            {
                CellStyle cell = new CellStyle();

                columns.Layout.cells[row, column] = cell;
            }
        }
        return true;
    }

    /// <summary>
    /// Drops the references to all six tables so they can be collected. Afterward, any method that
    /// indexes these grids throws until AllocateTables runs again.
    /// </summary>
    void ReleaseTables(ColumnSet columns)
    {
        if (columns.Weights != null)
            columns.Weights = null;

        if (columns.MinWidths != null)
            columns.MinWidths = null;

        if (columns.MaxWidths != null)
            columns.MaxWidths = null;

        if (columns.ColumnWidths != null)
            columns.ColumnWidths = null;

        if (columns.CellWidths != null)
            columns.CellWidths = null;

        if (columns.Layout.cells != null)
            columns.Layout.cells = null;
    }

    /// <summary>
    /// Drops only Weights, MinWidths and ColumnWidths. MaxWidths, CellWidths and Layout.cells stay
    /// allocated.
    /// </summary>
    void ReleaseBaseTables(ColumnSet columns)
    {
        if (columns.Weights != null)
            columns.Weights = null;

        if (columns.MinWidths != null)
            columns.MinWidths = null;

        if (columns.ColumnWidths != null)
            columns.ColumnWidths = null;
    }

    /// <summary>
    /// Returns the table state to its starting values: flags off, counts and indices at zero, and
    /// both alignments Undefined. Because RowCount and ColumnCount become 0, a call to
    /// AllocateTables before they are set again creates grids with no rows.
    /// </summary>
    void ResetState(ColumnSet columns)
    {
        columns.InTable = false;
        columns.InRow = false;
        columns.Info.ColumnCount = 0;
        columns.Info.WidthType = 0;
        columns.Info.RowCount = 0;
        columns.Info.Spacing = 0;
        columns.Info.Width = 0.0f;
        columns.Info.Padding = 0;
        columns.ColumnTotal = 0;
        columns.RowTotal = 0;
        columns.HorizontalAlign = Anchor.Undefined;
        columns.BorderSize = 0;
        columns.InCell = false;
        columns.CellMargins.Initialize();
        columns.StartColumn = 0;
        columns.ColumnIndex = 0;
        columns.StartRow = 0;
        columns.CellPadding.Initialize();
        columns.BorderWidths.Initialize();
        columns.VerticalAlign = Anchor.Undefined;
        columns.CellSpacing = 0;
        columns.RowIndex = 0;
        columns.InHeader = false;
        columns.Level = 0;
    }

    /// <summary>
    /// The column argument counts from zero and maps to grid slot column + 1. A value above
    /// MaxWidth is cut to MaxWidth inside the grid itself, so the clamp remains after the call. The
    /// method then returns the value as decimal text.
    /// </summary>
    private string FormatClampedValue(int[,] widths, int row, int column)
    {
        string text;

        if (widths[row, column + 1] > MaxWidth)
            widths[row, column + 1] = MaxWidth;

        text = widths[row, column + 1].ToString();
        string cue = text;
        return cue;
    }

    /// <summary>
    /// Uses the same shift as FormatClampedValue: column 0 reads cells[row, 1].
    /// </summary>
    private int GetCellValue(ParserState state, int row, int column)
    {
        int value = state.cells[row, column + 1].firstIndex;

        return value;
    }

    /// <summary>
    /// When isPercent is nonzero, value is taken as a percentage of MaxWidth, with integer division
    /// applied last. For example, 25 yields a quarter of MaxWidth, rounded down. Otherwise the
    /// value passes through Checksums.ToInt. When WidthType is 0, a result above MaxWidth becomes
    /// MaxWidth - 100.
    /// </summary>
    private int ScaleToPercent(int value, SheetInfo sheet, int isPercent)
    {
        int result = 0;

        // Gives sheet a default width when none is set: 100 when WidthType is 1, MaxHeight for any
        // other type.
        if (sheet.Width < 1)
        {
            if (sheet.WidthType == 1)
                sheet.Width = 100;
            else
                sheet.Width = MaxHeight;
        }

        if (sheet.WidthType == 0)
        {
            if (isPercent != 0)
                result = (value * MaxWidth) / 100;
            else
            {
                result = Checksums.ToInt((double) value);

                if (result > MaxWidth)
                    result = MaxWidth - 100;
            }
        }
        else
        {
            if (isPercent != 0)
                result = (value * MaxWidth) / 100;
            else
                result = Checksums.ToInt((double) value);
        }
        int v = result;
        return v;
    }

    /// <summary>
    /// Maps value from a 0 to MaxHeight range onto 0 to MaxWidth. It multiplies before dividing so
    /// integer division loses less. A value equal to MaxHeight gives exactly MaxWidth, and anything
    /// larger is capped there.
    /// </summary>
    private int ScaleByRatio(int value)
    {
        int result = 0;

        result = ((value * MaxWidth) / MaxHeight);

        if (result > MaxWidth)
            result = MaxWidth;

        int scaled = result;
        return scaled;
    }

    /// <summary>
    /// Assumes pos sits on an opening table tag, which is why depth starts at 1. pos is first
    /// passed to SkipTag. After that, each '&lt;' is parsed with ParseTagBody: an opening table tag
    /// adds one to depth and a closing one subtracts one. The loop stops once depth returns to 0 or
    /// the buffer ends, leaving pos wherever SkipTag placed it.
    /// </summary>
    private void ProcessNestedTags(TextBuffer2 text, ref int pos, ref ColorTable colors)
    {
        int depth = 1;
        ElementList2 element = new ElementList2();
        SkipTag(text, ref pos);

        while (pos < text.Length)
        {
            if (text.Data[pos] == (byte) '<')
            {
                ParseTagBody(ref colors, text, pos + 1, ref element);

                if (element.Kind == TagKind.Table && element.Closing == ClosingStyle.Open)
                    depth++;

                if (element.Kind == TagKind.Table && element.Closing == ClosingStyle.Closing)
                    depth--;

                // SkipTag moves pos, and pos++ below also runs after every tag, so scanning
                // resumes from the byte that follows.
                SkipTag(text, ref pos);

                if (depth == 0)
                    break;
            }

            pos++;
        }
    }

    /// <summary>
    /// Matches the same table nesting as ProcessNestedTags, but scans with a local index that
    /// starts at pos + 1. The caller's pos moves only by the first SkipTag call. When depth returns
    /// to 0 at the matching closing tag, that tag is passed to FillTag with 32, the ASCII code for
    /// a space.
    /// </summary>
    private void ScanNestedTags(TextBuffer2 text, ref int pos, ref ColorTable colors)
    {
        int depth = 1;
        int scan = pos + 1;
        ElementList2 element = new ElementList2();
        SkipTag(text, ref pos);

        while (scan < text.Length)
        {
            if (text.Data[scan] == (byte) '<')
            {
                ParseTagBody(ref colors, text, scan + 1, ref element);

                if (element.Kind == TagKind.Table && element.Closing == ClosingStyle.Open)
                    depth++;

                if (element.Kind == TagKind.Table && element.Closing == ClosingStyle.Closing)
                {
                    depth--;

                    if (depth == 0)
                        FillTag(text, ref scan, 32);
                }

                if (depth == 0)
                    break;
            }

            scan++;
        }
    }

    /// <summary>
    /// Moves start to the first '&gt;' at or after it, which is the end of the opening tag. It then
    /// scans up to end and replaces the inside of each row, thead and cell tag with spaces while
    /// keeping both angle brackets. For example, "&lt;td width=5&gt;" becomes "&lt;" followed by
    /// spaces and "&gt;". Tags of nested tables are stepped over. At the first &lt;/table&gt;
    /// reached at this level, its six name bytes are blanked and the scan stops.
    /// </summary>
    private void BlankOutMarkup(TextBuffer2 text, ref int start, int end)
    {
        int pos = start;
        int nesting = 1;

        for (; text.Data[pos] != (byte) '>' && pos < end; pos++)
        {
        }

        start = pos;

        for (; pos < end; pos++)
        {
            // The tag name must end in '>', a space or a line feed (10), or in whitespace for
            // thead. This keeps tags such as "<track" from matching.
            if ((text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'r' || text.Data[pos + 2] == (byte) 'R') && (text.Data[pos + 3] == (byte) '>' || text.Data[pos + 3] == (byte) ' ' || text.Data[pos + 3] == 10))
                || (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'h' || text.Data[pos + 2] == (byte) 'H') && (text.Data[pos + 3] == (byte) 'e' || text.Data[pos + 3] == (byte) 'E') && (text.Data[pos + 4] == (byte) 'a' || text.Data[pos + 4] == (byte) 'A') && (text.Data[pos + 5] == (byte) 'd' || text.Data[pos + 5] == (byte) 'D') && (text.Data[pos + 6] == (byte) '>' || IsWhitespaceOrNewline(text.Data[pos + 6]))))
            {
                pos++;

                // Blanking starts just after '<' and stops before '>', so the text keeps its
                // length and the brackets survive.
                while (text.Data[pos] != (byte) '>' && pos < end)
                    text.Data[pos++] = (byte) ' ';
            }
            else if ((text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'r' || text.Data[pos + 3] == (byte) 'R') && text.Data[pos + 4] == (byte) '>')
                || (text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'h' || text.Data[pos + 3] == (byte) 'H') && (text.Data[pos + 4] == (byte) 'e' || text.Data[pos + 4] == (byte) 'E') && (text.Data[pos + 5] == (byte) 'a' || text.Data[pos + 5] == (byte) 'A') && (text.Data[pos + 6] == (byte) 'd' || text.Data[pos + 6] == (byte) 'D') && text.Data[pos + 7] == (byte) '>'))
            {
                pos++;

                while (text.Data[pos] != (byte) '>' && pos < end)
                    text.Data[pos++] = (byte) ' ';
            }
            else if (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'd' || text.Data[pos + 2] == (byte) 'D' || text.Data[pos + 2] == (byte) 'h' || text.Data[pos + 2] == (byte) 'H') && (text.Data[pos + 3] == (byte) '>' || IsWhitespaceOrNewline(text.Data[pos + 3])))
            {
                pos++;

                while (text.Data[pos] != (byte) '>' && pos < end)
                    text.Data[pos++] = (byte) ' ';
            }
            else if (text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'd' || text.Data[pos + 3] == (byte) 'D' || text.Data[pos + 3] == (byte) 'h' || text.Data[pos + 3] == (byte) 'H') && text.Data[pos + 4] == (byte) '>')
            {
                pos++;

                while (text.Data[pos] != (byte) '>' && pos < end)
                    text.Data[pos++] = (byte) ' ';
            }
            else
            {
                if (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'a' || text.Data[pos + 2] == (byte) 'A') && (text.Data[pos + 3] == (byte) 'b' || text.Data[pos + 3] == (byte) 'B') && (text.Data[pos + 4] == (byte) 'l' || text.Data[pos + 4] == (byte) 'L') && (text.Data[pos + 5] == (byte) 'e' || text.Data[pos + 5] == (byte) 'E') && (text.Data[pos + 6] == (byte) '>' || IsWhitespaceOrNewline(text.Data[pos + 6])))
                {
                    // Steps past "<table" and raises nesting to 2. The inner loop then runs until
                    // that nested table's closing tag brings nesting back to 1, so none of the
                    // inner tags are blanked. It exits with pos on that closing tag's '>'.
                    pos = pos + 6;
                    nesting++;

                    while (nesting > 1 && pos < end)
                    {
                        if (text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'a' || text.Data[pos + 3] == (byte) 'A') && (text.Data[pos + 4] == (byte) 'b' || text.Data[pos + 4] == (byte) 'B') && (text.Data[pos + 5] == (byte) 'l' || text.Data[pos + 5] == (byte) 'L') && (text.Data[pos + 6] == (byte) 'e' || text.Data[pos + 6] == (byte) 'E') && text.Data[pos + 7] == (byte) '>')
                        {
                            nesting--;
                            pos = pos + 6;
                        }
                        else if (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'a' || text.Data[pos + 2] == (byte) 'A') && (text.Data[pos + 3] == (byte) 'b' || text.Data[pos + 3] == (byte) 'B') && (text.Data[pos + 4] == (byte) 'l' || text.Data[pos + 4] == (byte) 'L') && (text.Data[pos + 5] == (byte) 'e' || text.Data[pos + 5] == (byte) 'E') && (text.Data[pos + 6] == (byte) '>' || IsWhitespaceOrNewline(text.Data[pos + 6])))
                            nesting++;

                        pos++;
                    }
                }

                // Only a </table> that is not inside a nested table reaches this check.
                if (text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'a' || text.Data[pos + 3] == (byte) 'A') && (text.Data[pos + 4] == (byte) 'b' || text.Data[pos + 4] == (byte) 'B') && (text.Data[pos + 5] == (byte) 'l' || text.Data[pos + 5] == (byte) 'L') && (text.Data[pos + 6] == (byte) 'e' || text.Data[pos + 6] == (byte) 'E') && text.Data[pos + 7] == (byte) '>')
                {
                    text.Data[pos + 1] = (byte) ' ';
                    text.Data[pos + 2] = (byte) ' ';
                    text.Data[pos + 3] = (byte) ' ';
                    text.Data[pos + 4] = (byte) ' ';
                    text.Data[pos + 5] = (byte) ' ';
                    text.Data[pos + 6] = (byte) ' ';
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the output text for one piece of text and returns through width the value measured
    /// for it. Two table strings are removed from a copy of the text, and that copy is measured by
    /// the other ComputeColumnWidth overload using the font's space-before and size. The result
    /// starts with table strings carrying indent, the font size doubled and the space-before value.
    /// It then holds the original text, with each character above 255 wrapped between two table
    /// strings. Finally, the two removed strings are replaced with other table strings.
    /// </summary>
    private string BuildFormattedText(string text, ref System.Collections.ArrayList lines, DocumentContext2 context, ref System.Drawing.Graphics graphics, string fontName, ref int width, int indent, FontSettings font)
    {
        string result = string.Empty;
        ShapeFormat format = new ShapeFormat();
        format.spaceBefore = Checksums.ToInt(font.GetSpaceBefore(), context);
        format.FontSize = font.GetFontSize();
        result = text;
        result = result.Replace(StringTable.GetString2(1267854808), string.Empty);
        result = result.Replace(StringTable.GetString2(1267854795), string.Empty);
        CharList chars = new CharList();
        chars.Add(result);
        result = string.Empty;
        // The measurement uses the stripped copy, but chars is refilled from the unchanged text
        // below, so the output still contains the strings removed here.
        width = Checksums.ToInt((double) ComputeColumnWidth(ref lines, format, context, chars, chars.Count, graphics, fontName));
        result = result + StringTable.GetString2(1267854778) + indent.ToString();
        result = result + StringTable.GetString2(1267857693) + (format.FontSize * 2).ToString();
        result = result + StringTable.GetString2(1267857707) + format.spaceBefore.ToString() + StringTable.GetString2(1267884061);
        CharList escaped = new CharList();
        chars.Clear();
        chars.Add(text);

        for (int index = 0; index < chars.Count; index++)
        {
            // A value above 255 does not fit in one byte, so it is written between two table
            // strings rather than added as is.
            if (chars.Items[index] > 255)
            {
                escaped.Add(StringTable.GetString2(1267857822) + chars.Items[index].ToString() + StringTable.GetString2(1267857813));
            }
            else
            {
                escaped.Add(chars.Items[index]);
            }
        }

        result += escaped.ToText();
        result = result.Replace(StringTable.GetString2(1267854808), StringTable.GetString2(1267854774));
        result = result.Replace(StringTable.GetString2(1267854795), StringTable.GetString2(1267854740));
        string addr = result;
        return addr;
    }

    /// <summary>
    /// Returns true only when the table starting at start appears to have a border. The scan runs
    /// from start + 1 to end and stops at the first closing table tag. A top-level "border"
    /// attribute supplies a number, with up to 20 digits read. A "solid" inside the attributes of a
    /// td or th tag sets the border to 1. For example, border="2" returns true, and border="0"
    /// returns false.
    /// </summary>
    private bool TryReadTableWidth(TextBuffer2 text, int start, int end)
    {
        int pos = start;
        int nesting;
        int digits = 0;
        int border;
        bool result;
        TextBuffer2 number = new TextBuffer2(32);
        border = 0;
        nesting = 1;
        pos++;

        while (pos < end && pos < text.Length)
        {
            if (text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'a' || text.Data[pos + 3] == (byte) 'A') && (text.Data[pos + 4] == (byte) 'b' || text.Data[pos + 4] == (byte) 'B') && (text.Data[pos + 5] == (byte) 'l' || text.Data[pos + 5] == (byte) 'L') && (text.Data[pos + 6] == (byte) 'e' || text.Data[pos + 6] == (byte) 'E') && text.Data[pos + 7] == (byte) '>')
            {
                break;
            }

            // The attribute name must be followed by a space or '='. nesting is always 1 when this
            // line is reached, because the nested-table loop below returns it to 1.
            if (nesting == 1 && (text.Data[pos] == (byte) 'b' || text.Data[pos] == (byte) 'B') && (text.Data[pos + 1] == (byte) 'o' || text.Data[pos + 1] == (byte) 'O') && (text.Data[pos + 2] == (byte) 'r' || text.Data[pos + 2] == (byte) 'R') && (text.Data[pos + 3] == (byte) 'd' || text.Data[pos + 3] == (byte) 'D') && (text.Data[pos + 4] == (byte) 'e' || text.Data[pos + 4] == (byte) 'E') && (text.Data[pos + 5] == (byte) 'r' || text.Data[pos + 5] == (byte) 'R') && (text.Data[pos + 6] == (byte) ' ' || text.Data[pos + 6] == (byte) '='))
            {
                pos += 5;

                // Reaching '>' before '=' or before a digit means the attribute has no usable
                // value, so the method returns false at once instead of scanning on.
                while (text.Data[pos] != (byte) '=')
                {
                    if (text.Data[pos] == (byte) '>')
                    {
                        result = false;
                        return result;
                    }

                    pos++;
                }

                while (text.Data[pos] < (byte) '0' || text.Data[pos] > (byte) '9')
                {
                    if (text.Data[pos] == (byte) '>')
                    {
                        result = false;
                        return result;
                    }

                    pos++;
                }

                digits = 0;

                while (text.Data[pos] >= (byte) '0' && text.Data[pos] <= (byte) '9' && digits < 20)
                {
                    digits = digits + 1;
                    number.Append(text.Data[pos]);
                    pos++;
                }

                border = Checksums.ToInt(number);
                break;
            }

            if (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'a' || text.Data[pos + 2] == (byte) 'A') && (text.Data[pos + 3] == (byte) 'b' || text.Data[pos + 3] == (byte) 'B') && (text.Data[pos + 4] == (byte) 'l' || text.Data[pos + 4] == (byte) 'L') && (text.Data[pos + 5] == (byte) 'e' || text.Data[pos + 5] == (byte) 'E') && (text.Data[pos + 6] == (byte) '>' || text.Data[pos + 6] == (byte) ' ' || text.Data[pos + 6] == 10))
            {
                // Tables nested inside this one are skipped with the same depth counting used in
                // BlankOutMarkup, so their border or cell attributes are not counted for this
                // table.
                pos = pos + 6;
                nesting++;

                while (nesting > 1 && pos < end)
                {
                    if (text.Data[pos] == (byte) '<' && text.Data[pos + 1] == (byte) '/' && (text.Data[pos + 2] == (byte) 't' || text.Data[pos + 2] == (byte) 'T') && (text.Data[pos + 3] == (byte) 'a' || text.Data[pos + 3] == (byte) 'A') && (text.Data[pos + 4] == (byte) 'b' || text.Data[pos + 4] == (byte) 'B') && (text.Data[pos + 5] == (byte) 'l' || text.Data[pos + 5] == (byte) 'L') && (text.Data[pos + 6] == (byte) 'e' || text.Data[pos + 6] == (byte) 'E') && text.Data[pos + 7] == (byte) '>')
                    {
                        nesting--;
                        pos = pos + 6;
                    }
                    else if (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'a' || text.Data[pos + 2] == (byte) 'A') && (text.Data[pos + 3] == (byte) 'b' || text.Data[pos + 3] == (byte) 'B') && (text.Data[pos + 4] == (byte) 'l' || text.Data[pos + 4] == (byte) 'L') && (text.Data[pos + 5] == (byte) 'e' || text.Data[pos + 5] == (byte) 'E') && (text.Data[pos + 6] == (byte) '>' || text.Data[pos + 6] == (byte) ' ' || text.Data[pos + 6] == 10))
                        nesting++;

                    pos++;
                }
            }

            if (text.Data[pos] == (byte) '<' && (text.Data[pos + 1] == (byte) 't' || text.Data[pos + 1] == (byte) 'T') && (text.Data[pos + 2] == (byte) 'd' || text.Data[pos + 2] == (byte) 'D' || text.Data[pos + 2] == (byte) 'h' || text.Data[pos + 2] == (byte) 'H') && (text.Data[pos + 3] == (byte) '>' || text.Data[pos + 3] == (byte) ' ' || text.Data[pos + 3] == 10))
            {
                // Only a cell tag with attributes is searched for "solid". The search stops when
                // the byte three places ahead is '>', or when pos reaches end.
                if (text.Data[pos + 3] == (byte) ' ' || text.Data[pos + 3] == 10)
                {
                    while (text.Data[pos + 3] != (byte) '>' && pos < end)
                    {
                        if ((text.Data[pos] == (byte) 's' || text.Data[pos] == (byte) 'S') && (text.Data[pos + 1] == (byte) 'o' || text.Data[pos + 1] == (byte) 'O') && (text.Data[pos + 2] == (byte) 'l' || text.Data[pos + 2] == (byte) 'L') && (text.Data[pos + 3] == (byte) 'i' || text.Data[pos + 3] == (byte) 'I') && (text.Data[pos + 4] == (byte) 'd' || text.Data[pos + 4] == (byte) 'D'))
                            border = 1;

                        pos++;
                    }
                }

                pos += 3;

                if (border > 0)
                {
                    break;
                }
            }

            pos++;
        }

        if (border > 0)
        {
            result = true;
        }
        else
            result = false;

        return result;
    }

    /// <summary>
    /// Returns the width of the parent's current cell for use by a nested table. It uses the row
    /// before parent.RowIndex, never below row 0. When column is above 0, the width is the
    /// difference between two neighbouring CellWidths entries; for example, 1000 and 2500 at
    /// columns 1 and 2 give 1500. Column 0 uses slot 1 directly. A result of zero or less falls
    /// back to MaxWidth.
    /// </summary>
    private int ComputeColumnWidth(ColumnSet table, ColumnSet parent)
    {
        int width = MaxWidth;
        int row, scanRow, scanColumn;
        int column = parent.ColumnIndex;
        row = (parent.RowIndex - 1);
        float factor = 1;

        if (row < 0)
            row = 0;

        if (column > 0)
        {
            width = (parent.CellWidths[row, column + 1] - parent.CellWidths[row, column]);
        }
        else
        {
            width = (parent.CellWidths[row, 1]);
        }

        // Setting ScaleApplied to 1 below means this loop runs at most once per table. It walks
        // data columns 1 to ColumnCount, multiplying each by factor.
        if (table.ScaleApplied != 1)
        {
            for (scanRow = 0; scanRow < table.Info.RowCount; scanRow++)
            {
                for (scanColumn = 1; scanColumn < table.Info.ColumnCount + 1; scanColumn++)
                {
                    table.CellWidths[scanRow, scanColumn] = (int) (table.CellWidths[scanRow, scanColumn] * factor);
                }
            }
        }

        table.ScaleApplied = 1;

        if (width <= 0)
            width = MaxWidth;

        int result = width;
        return result;
    }

    /// <summary>
    /// Like the other overload, but reads the firstIndex values in Layout.cells for the row before
    /// RowIndex, with a floor of row 0. The result is clamped so that it is never zero or less, nor
    /// above MaxWidth.
    /// </summary>
    private int ComputeCellSpan(ColumnSet columns)
    {
        int span = MaxWidth;
        int column = columns.ColumnIndex;
        int row = (columns.RowIndex - 1);

        if (row < 0)
            row = 0;

        if (column > 0)
        {
            // The ?? applies only when slot column + 1 is null, which is the unfilled last slot.
            // It then falls back to the first cell's value; this column's value is subtracted
            // from either.
            span = (columns.Layout.cells[row, column + 1]?.firstIndex ?? columns.Layout.cells[row, 1].firstIndex) - columns.Layout.cells[row, column].firstIndex;
        }
        else
        {
            // Column 0 has no left neighbour, so the first data cell's value is the span.
            span = columns.Layout.cells[row, 1].firstIndex;
        }

        // A negative difference, such as a smaller value to the right, also ends up as MaxWidth.
        if (span <= 0 || span > MaxWidth)
            span = MaxWidth;

        int result = span;
        return result;
    }

    /// <summary>
    /// Lays out one table in a fixed order. First the cell sizes are copied from their raw fields,
    /// then widths are distributed and rounded, then per-column styles are assigned. Every column's
    /// firstIndex is raised to at least 1, the columns are fitted to maxWidth when required, widths
    /// are accumulated, and the total is capped when IsTrusted returns true.
    /// </summary>
    private void LayoutRow(ParserState state, int maxWidth)
    {
        ApplyCellSizes(ref state);
        DistributeWidths(ref state);
        RoundWidths(ref state);

        CellStyle[] columns = null;
        // columns goes in as null, so AssignColumnWidth must set it; the foreach below would throw
        // on null.
        AssignColumnWidth(ref state, ref columns, maxWidth);

        foreach (CellStyle column in columns)
        {
            // A floor of 1 keeps every column visible with a positive width before fitting and
            // accumulation. CellStyle is a reference type, so this change reaches the shared
            // objects.
            if (column.firstIndex < 1)
            {
                column.firstIndex = 1;
            }
        }

        // Fitting runs when IsTrusted returns true, or when state.firstIndex is positive and below
        // state.secondIndex.
        if (IsTrusted() || (state.firstIndex > 0 && state.firstIndex < state.secondIndex))
            FitColumnsToWidth(ref state, ref columns, maxWidth);

        AccumulateWidths(ref state);

        if (IsTrusted())
            CapWidth(ref state, maxWidth);
    }

    /// <summary>
    /// For each of the state.depth rows, cells[row, 0].mode holds that row's column count, and data
    /// cells sit at columns 1 to mode. Each cell's raw values become its working Width, left and
    /// top, and each gets an equal share of 100 through SetRight. For example, mode 3 gives 33 per
    /// cell, with the remainder dropped.
    /// </summary>
    private void ApplyCellSizes(ref ParserState state)
    {
        int row, column;

        for (row = 0; row < state.depth; row++)
        {
            for (column = 1; column < state.cells[row, 0].mode + 1; column++)
            {
                state.cells[row, column].Width = state.cells[row, column].firstValue;
                state.cells[row, column].SetLeft(state.cells[row, column].rawLeft);
                state.cells[row, column].SetTop(state.cells[row, column].rawTop);

                if (state.cells[row, 0].mode > 0)
                    state.cells[row, column].SetRight(100 / state.cells[row, 0].mode);

                // These raw fields change only after SetLeft and SetTop have copied them, so the
                // changes affect later passes, not this one. A zero rawLeft clears rawTop. An open
                // cell whose rawTop is larger than rawLeft lifts rawLeft up to rawTop.
                if (state.cells[row, column].rawLeft == 0.0)
                    state.cells[row, column].rawTop = 0.0f;

                if (state.cells[row, column].isOpen && state.cells[row, column].rawTop > state.cells[row, column].rawLeft)
                    state.cells[row, column].rawLeft = state.cells[row, column].rawTop;
            }
        }
    }

    /// <summary>
    /// For cells whose first unit is Absolute and whose firstValue is set (not -1), ordinals[1] and
    /// ordinals[3] are added to firstValue, each skipped when it is -1. For example, firstValue 100
    /// with ordinals[1] = 2 and ordinals[3] = -1 becomes 102. Running this twice adds the values
    /// twice.
    /// </summary>
    private void AdjustBorderWidths(ParserState state)
    {
        int row, column;

        for (row = 0; row < state.depth; row++)
        {
            for (column = 1; column < state.cells[row, 0].mode + 1; column++)
            {
                if (state.cells[row, column].GetFirstUnit() == HorizontalAlign.Absolute && state.cells[row, column].firstValue != -1)
                {
                    if (state.cells[row, column].ordinals[1] != -1)
                        state.cells[row, column].firstValue += (float) state.cells[row, column].ordinals[1];

                    if (state.cells[row, column].ordinals[3] != -1)
                        state.cells[row, column].firstValue += (float) state.cells[row, column].ordinals[3];
                }
            }
        }
    }
}

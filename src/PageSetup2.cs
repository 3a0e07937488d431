/*
 * Keeps the page setup of one sheet in fields and writes it out as binary records through a
 * RecordWriter, choosing the string layout by BiffVersion. The plain properties only store a
 * field, while Zoom and the two fit sizes check their input and switch fitToPage between them.
 * Print titles are not fields: the row and column halves share one defined name on the owner. That
 * name is read back by dropping the formula's first character and splitting on the current list
 * separator, and PrintTitles uses a second defined name. The PrintSettingsBase members at the end
 * forward to the public properties and methods.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.IO.Ports;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Interop;

	

    sealed class PageSetup2 : PrintSettingsBase
    {
        //Properties
        Cell2 owner;

        PaperOrientation orientation;
        PrintScaling scaling;
        FirstPageNumber firstPage;
        bool printHeadings;
        bool centerHorizontally;
        bool centerVertically;
        bool blackAndWhite;
        /// <summary>
        /// Header and footer margins are written only inside WritePageSetupRecord, while the four
        /// page margins have their own records in WriteAllRecords.
        /// </summary>
        double headerMargin;
        double footerMargin;
        double bottomMargin;
        double rightMargin;
        double leftMargin;
        double topMargin;
        /// <summary>
        /// fitWidth and fitHeight are not set by the constructor, so both start at 0 until
        /// FitToPagesWide or FitToPagesTall is assigned; WritePageSetupRecord writes them as they
        /// stand.
        /// </summary>
        ushort fitWidth;
        ushort fitHeight;
        bool fitToPage;
        /// <summary>
        /// zoom and fitToPage are kept in step by the setters: a valid Zoom clears fitToPage and a
        /// valid fit size sets it, so the last one assigned decides.
        /// </summary>
        ushort zoom;
        bool noColor = false;
        bool draftQuality = false;
        bool printNotes = false;
        /// <summary>
        /// centerHeader is read and written through the PrintArea property and becomes the middle
        /// part of the header string.
        /// </summary>
        string centerHeader = string.Empty;
        string rightHeader = string.Empty;
        /// <summary>
        /// rightFooter is read and written through the Header property and is the last part of the
        /// footer string.
        /// </summary>
        string rightFooter = string.Empty;
        string centerFooter = string.Empty;
        string leftFooter = string.Empty;
        string leftHeader = string.Empty;

        //Constructor
        public PageSetup2(Cell2 app)
        {
            // owner is kept for its defined names: FindDefinedName looks up the print title names
            // and GetDefinedNames adds them when they are missing.
            owner = app;
            orientation = PaperOrientation.Portrait;
            scaling = PrintScaling.None;
            firstPage = FirstPageNumber.Default;

            // Defaults
            headerMargin = 0.5;
            footerMargin = 0.5;
            leftMargin = 0.75;
            rightMargin = 0.75;
            topMargin = 1;
            bottomMargin = 1;
            printHeadings = true;
            // The field is set directly, bypassing the Zoom setter, so fitToPage keeps the value
            // set on the next line; blackAndWhite, the centring flags and the fit sizes keep their
            // default false or 0.
            zoom = 100;  //default 100%
            fitToPage = false;
        }

        public PaperOrientation Orientation { get { return orientation; } set { orientation = value; } }

        public PrintScaling Scaling { get { return scaling; } set { scaling = value; } }

        public FirstPageNumber FirstPage { get { return firstPage; } set { firstPage = value; } }

        //Margins
        public double BottomMargin { get { return bottomMargin; } set { bottomMargin = value; } }

        public double TopMargin { get { return topMargin; } set { topMargin = value; } }

        public double LeftMargin { get { return leftMargin; } set { leftMargin = value; } }

        public double RightMargin { get { return rightMargin; } set { rightMargin = value; } }

        public double HeaderMargin { get { return headerMargin; } set { headerMargin = value; } }

        public double FooterMargin { get { return footerMargin; } set { footerMargin = value; } }

        //Header
        public string RightHeader { get { return rightHeader; } set { rightHeader = value; } }

        /// <summary>
        /// PrintArea reads and writes centerHeader, so a value set here appears in the header
        /// string written by WriteHeader.
        /// </summary>
        public string PrintArea { get { return centerHeader; } set { centerHeader = value; } }

        public string LeftHeader { get { return leftHeader; } set { leftHeader = value; } }

        //Footer
        public string Header { get { return rightFooter; } set { rightFooter = value; } }

        public string CenterFooter { get { return centerFooter; } set { centerFooter = value; } }

        public string LeftFooter { get { return leftFooter; } set { leftFooter = value; } }

        public bool CenterHorizontally { get { return centerHorizontally; } set { centerHorizontally = value; } }

        public bool CenterVertically { get { return centerVertically; } set { centerVertically = value; } }

        public bool FitToPage { get { return fitToPage; } set { fitToPage = value; } }

        /// <summary>
        /// Assigning either fit size sets fitToPage to true, even for 0. Values from 0 to 65535 fit
        /// the ushort field; anything else throws with a message from StringTable and leaves both
        /// fields unchanged.
        /// </summary>
        public int FitToPagesTall
        {
            get { return fitHeight; }
            set
            {
                if (!(value < 0 || value > 65535))
                {
                    fitHeight = (ushort)value;
                    fitToPage = true;
                }
                else
                {
                    throw new Exception(StringTable.GetString2(1268168390));
                }
            }
        }

        /// <summary>
        /// Same range rule as FitToPagesTall: for example 70000 throws, and 3 stores 3 and sets
        /// fitToPage.
        /// </summary>
        public int FitToPagesWide
        {
            get { return fitWidth; }
            set
            {
                if (!(value < 0 || value > 65535))
                {
                    fitWidth = (ushort)value;
                    fitToPage = true;
                }
                else
                {
                    throw new Exception(StringTable.GetString2(1268168356));
                }
            }
        }

        public int Zoom
        {
            get { return zoom; }
            set
            {
                // 0 is replaced by 100 before the range check, so a zoom of 0 always passes and
                // stores 100.
                if (value == 0)
                {
                    value = 100;
                }

                // Only 10 to 400 is accepted. For example 250 stores 250 and turns fitToPage off,
                // and 5 throws with 5 placed into the message.
                if (!(value < 10 || value > 400))
                {
                    zoom = (ushort)value;
                    fitToPage = false;
                }
                else
                {
                    throw new Exception(string.Format(StringTable.GetString2(1268168314), value));
                }
            }
        }

        public bool PrintHeadings { get { return printHeadings; } set { printHeadings = value; } }

        public bool BlackAndWhite { get { return blackAndWhite; } set { blackAndWhite = value; } }

        public bool NoColor { get { return noColor; } set { noColor = value; } }

        public bool DraftQuality { get { return draftQuality; } set { draftQuality = value; } }

        public bool PrintNotes { get { return printNotes; } set { printNotes = value; } }

        //Methods
        #region Private methods

        private string GetColumnName(int col)
        {
            string res;

            // Only columns 1 to 256 are named. The value is made zero based, and past 25 the first
            // letter is col / 26 - 1 and the second col % 26, each added to 65. Example: 28
            // becomes 27, giving 'A' and 'B'; 256 becomes 255, giving 'I' and 'V'. The characters
            // go into a format string from StringTable.
            if (col > 0 && col <= 256)
            {
                col = col - 1;

                if (col > 25)
                    res = string.Format(StringTable.GetString2(1268168253), (char)((col / 26) - 1 + 65), (char)((col % 26) + 65));
                else
                    res = string.Format(StringTable.GetString2(1267886506), (char)(col + 65));
            }
            else
            {
                res = string.Empty;
            }

            return res;
        }

        private string GetColumnRange(int firstcolumn, int lastcolumn)
        {
            // Both ends must be in 1 to 256, otherwise an empty string is returned; the names come
            // from GetColumnName in the order given, without swapping.
            if (firstcolumn > 0 && lastcolumn > 0 && firstcolumn <= 256 && lastcolumn <= 256)
            {
                return string.Format(StringTable.GetString2(1268168232), this.GetColumnName(firstcolumn), this.GetColumnName(lastcolumn));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the letters as a base-26 number with A as 1, after upper-casing, so "ab" and "AB"
        /// both give 1 * 26 + 2 = 28. Null, empty or any non-letter gives -1.
        /// </summary>
        private int ParseColumn(string s)
        {
            int col, i, l1;
            char c;

            if (s == null || s == string.Empty)
            {
                col = -1;
                return col;
            }

            s = s.ToUpper();
            l1 = s.Length;
            col = 0;

            for (i = 0; i < l1; i++)
            {
                c = s[i];
                if (c >= 'A' && c <= 'Z')
                {
                    col = col * 26 + c - 65 + 1;
                }
                else
                {
                    col = -1;
                    return col;
                }

            }

            if (col == 0)
                col = -1;

            return col;
        }

        /// <summary>
        /// Null or empty text succeeds with both columns 0. Otherwise the text must split on ':'
        /// into exactly two non-empty parts after leading '$' signs are trimmed. For example
        /// "$C:$A" gives 3 and 1, which are swapped to 1 and 3. A part that is not pure letters
        /// makes the call fail with both outputs reset to 0.
        /// </summary>
        private bool ParseColumnRange(string s, out int firstcolumn, out int lastcolumn)
        {
            // prepare return values
            firstcolumn = 0;
            lastcolumn = 0;

            if (s == null || s == string.Empty)
                return true;

            string[] str = s.Split(':');

            if (str != null && str.Length == 2)
            {
                str[0] = str[0].TrimStart('$');
                str[1] = str[1].TrimStart('$');

                if (!(str[0].Length < 1 || str[1].Length < 1))
                {
                    // make values
                    firstcolumn = ParseColumn((str[0]));
                    lastcolumn = ParseColumn((str[1]));

                    if (firstcolumn < 1 || lastcolumn < 1)
                    {
                        firstcolumn = 0;
                        lastcolumn = 0;
                        return false;
                    }

                    if (firstcolumn > lastcolumn)
                    {
                        int tmp = firstcolumn;
                        firstcolumn = lastcolumn;
                        lastcolumn = tmp;
                    }

                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Works like ParseColumnRange but reads each part with Convert.ToInt32. A part that does
        /// not convert makes both rows 0, which the check below turns into false. Example: "$5:2"
        /// gives 5 and 2, swapped to 2 and 5; "0:3" fails because rows start at 1.
        /// </summary>
        private bool ParseRowRange(string s, out int firstrow, out int lastrow)
        {
            // prepare return values
            firstrow = 0;
            lastrow = 0;

            if (s == null || s == string.Empty)
                return true;

            string[] str;
            str = s.Split(':');

            if (str != null && str.Length == 2)
            {
                str[0] = str[0].TrimStart('$');
                str[1] = str[1].TrimStart('$');

                if (!(str[0].Length < 1 || str[1].Length < 1))
                {
                    // make values
                    try
                    {
                        firstrow = System.Convert.ToInt32(str[0]);
                        lastrow = System.Convert.ToInt32(str[1]);
                    }
                    catch
                    {
                        firstrow = 0;
                        lastrow = 0;
                    }


                    if (firstrow < 1 || lastrow < 1)
                    {
                        firstrow = 0;
                        lastrow = 0;
                        return false;
                    }

                    if (firstrow > lastrow)
                    {
                        int tmp = firstrow;
                        firstrow = lastrow;
                        lastrow = tmp;
                    }

                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Rows 1 to 65536 are accepted and passed to the same StringTable format used for column
        /// ranges; reversed rows are not swapped.
        /// </summary>
        private string GetRowRange(int firstrow, int lastrow)
        {
            if (firstrow > 0 && lastrow > 0 && firstrow <= 65536 && lastrow <= 65536)
            {
                return string.Format(StringTable.GetString2(1268168232), firstrow, lastrow);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The text and both outputs are handed to RangeParser.TryParse unchanged, and its result
        /// is returned as is.
        /// </summary>
        private bool ParseRange(string s, out int first, out int last)
        {
            bool res = RangeParser.TryParse(s, out first, out last);
            return res;
        }

        /// <summary>
        /// Null or empty text succeeds with all four values 0 before RangeParser is consulted.
        /// </summary>
        private bool ParseArea(string s, out int firstrow, out int lastrow, out int firstcolumn, out int lastcolumn)
        {
            // return Value
            firstrow = 0;
            firstcolumn = 0;
            lastrow = 0;
            lastcolumn = 0;

            // make some basic check
            if (s == null || s == string.Empty)
                return true;

            bool res;
            res = RangeParser.TryParse(s, out firstrow, out lastrow, out firstcolumn, out lastcolumn);
            return res;

        }

        #region print title Helper Method
        /// <summary>
        /// Keeps only the row ranges of a print title value
        /// </summary>
        private string FilterRows(string printareavalue)
        {
            string val = string.Empty;
            bool flag = true; //used for the separator
            char numlistseparator;
            string[] suc;
            int lensuc;
            int i;
            string sub;

            if (printareavalue == null)
                return val;
            else if (printareavalue.Trim() == string.Empty)
                return val;

            // The separator is read from ListSeparatorConfig on every call rather than stored, and
            // FilterColumns and the title setters read it the same way.
            numlistseparator = ListSeparatorConfig.GetCurrent().GetListSeparator();

            suc = printareavalue.Split(numlistseparator);
            lensuc = suc.Length;
            for (i = 0; i < lensuc; i++)
            {
                sub = suc[i];
                int len = sub.Length;
                // Pieces of one character are dropped by both filters. A piece counts as rows when
                // it starts with a digit, or with '$' followed by a digit; with a comma separator,
                // "$1:$2,$A:$B" keeps "$1:$2" here and "$A:$B" in FilterColumns.
                if (len > 1)
                {
                    // keep row references such as $1:$2
                    if (((sub[0] == '$') && (char.IsDigit(sub[1]))) ||
                        (char.IsDigit(sub[0])))
                    {
                        // flag marks the first kept piece, which is taken as is; later pieces are
                        // appended with the separator between them through a StringTable format.
                        if (flag)
                        { val = sub; flag = false; }
                        else
                        {
                            val = string.Format(StringTable.GetString2(1268168664), val, numlistseparator, sub);
                        }
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Keeps only the column ranges of a print title value
        /// </summary>
        private string FilterColumns(string printareavalue)
        {
            string val = string.Empty;
            bool flag = true; //used for the separator
            char numlistseparator;
            string[] suc;
            int lensuc;
            int i;
            string sub;

            if (printareavalue == null)
                return val;
            else if (printareavalue.Trim() == string.Empty)
                return val;

            numlistseparator = ListSeparatorConfig.GetCurrent().GetListSeparator();

            suc = printareavalue.Split(numlistseparator);
            lensuc = suc.Length;
            for (i = 0; i < lensuc; i++)
            {
                sub = suc[i];

                int len = sub.Length;

                if (len > 1)
                {
                    // Exactly the pieces FilterRows keeps are skipped here, so each piece longer
                    // than one character lands in one filter or the other.
                    if (((sub[0] == '$') && (char.IsDigit(sub[1]))) ||
                        (char.IsDigit(sub[0])))
                    {
                        // skip row references
                    }
                    else
                    {
                        if (flag)
                            { val = sub; flag = false; }
                        else
                        { 
                            val = string.Format(StringTable.GetString2(1268168664), val, numlistseparator, sub);
                        }
                    }
                }
            }
            return val;

        }
        #endregion

        private string GetTitleRows()
        {
            // The stored formula's first character is dropped before filtering, and a formula of
            // one character or less counts as empty. GetTitleColumns repeats these steps but keeps
            // the column pieces.
            HeaderFooterText dr = GetPrintTitlesName();
            string s;
            if (dr == null)
            {
                s = string.Empty;
            }
            else
            {
                s = dr.Formula;
                if (s.Length > 1)
                {
                    s = s.Remove(0, 1);
                }
                else
                {
                    s = string.Empty;
                }
                s = FilterRows(s);
            }
            return s;
        }

        private string GetTitleColumns()
        {
            HeaderFooterText dr = GetPrintTitlesName();
            string s;
            if (dr == null)
            {
                s = string.Empty;
            }
            else
            {
                s = dr.Formula;
                if (s.Length > 1)
                {
                    s = s.Remove(0, 1);
                }
                else
                {
                    s = string.Empty;
                }
                s = FilterColumns(s);
            }
            return s;
        }

        private void SetPrintTitlesName(string s)
        {
            // Empty input deletes the name if there is one. Otherwise an existing name gets a new
            // formula, and a missing one is created through the owner, which throws if creation
            // returns null.
            HeaderFooterText dr = GetPrintTitlesName();
            if (s == null || s == string.Empty)
            {
                if (dr != null)
                    dr.Delete();
            }
            else
            {
                if (dr != null)
                {
                    string str = string.Format(StringTable.GetString2(1268168648), s);
                    dr.Formula = str;
                }
                else
                {
                    // Creation passes 7 as the first argument, where the PrintTitles setter passes
                    // 6.
                    dr = owner.GetDefinedNames().AddBuiltIn(7, string.Format(StringTable.GetString2(1268168636), s));
                    if (dr == null)
                    { throw new Exception(string.Format(StringTable.GetString2(1268168609), s)); }
                }

            }
        }

        private void SetTitleColumns(string s)
        {
            // The current row half is read before anything is written, so setting the columns
            // keeps the rows. Rows always come first: when both halves are present they are joined
            // with the current list separator. Otherwise the two halves, one of them empty, go
            // through a second StringTable format. Example: rows "$1:$2" and columns "$A:$B"
            // become the rows, the separator, then the columns.
            string val = GetTitleRows();
            if (s == null)
                s = string.Empty;
            else
                s = s.Trim();
            if (val == null)
                val = string.Empty;
            else
                val = val.Trim();

            string finaltoset;
            if (val != string.Empty && s != string.Empty)
            {
                finaltoset = string.Format(StringTable.GetString2(1268168664), val, ListSeparatorConfig.GetCurrent().GetListSeparator(), s);
            }
            else
                finaltoset = string.Format(StringTable.GetString2(1268168253), val, s);

            SetPrintTitlesName(finaltoset);

        }

        private void SetTitleRows(string s)
        {
            // Mirror of SetTitleColumns: the column half is read first and kept, and the new rows
            // are placed before it. Both setters build the same rows-then-columns order that
            // FilterRows and FilterColumns split apart.
            string val = GetTitleColumns();
            if (val == null)
                val = string.Empty;
            else
                val = val.Trim();
            if (s == null)
                s = string.Empty;
            else
                s = s.Trim();

            string finaltoset;

            if (s != string.Empty && val != string.Empty)
            {
                finaltoset = string.Format(StringTable.GetString2(1268168664), s, ListSeparatorConfig.GetCurrent().GetListSeparator(), val);
            }
            else
                finaltoset = string.Format(StringTable.GetString2(1268168253), s, val);

            SetPrintTitlesName(finaltoset);
        }

        private HeaderFooterText GetPrintTitlesName()
        {
            // The title rows and columns share this name; PrintTitles looks up a different
            // StringTable entry.
            HeaderFooterText dr = owner.FindDefinedName(StringTable.GetString2(1268174664));
            return dr;
        }

        /// <summary>
        /// Deletes the stored name only when the argument is null and a name exists; a non-null
        /// argument leaves everything as is.
        /// </summary>
        private void ClearPrintTitlesName(HeaderFooterText dr)
        {
            HeaderFooterText dtl = GetPrintTitlesName();
            if (dr == null && dtl != null)
                dtl.Delete();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Row 0 with column 0 gives an empty string. Otherwise the one-based column is made zero
        /// based and turned into one or two letters as in GetColumnName, then a StringTable
        /// separator and the row number are appended. Example: row 3, column 28 becomes column 27,
        /// letters 'A' and 'B', then 3. Unlike GetColumnName, the column is not range checked here.
        /// </summary>
        public static string CellReference(int row, int column)
        {
            string col;
            string res;

            if (column == 0 && row == 0)
            {
                res = string.Empty;
            }
            else
            {
                column--;

                if (column > 25)
                    col = string.Format(StringTable.GetString2(1268168216), (char)((column / 26) - 1 + 65), (char)((column % 26) + 65));
                else
                    col = string.Format(StringTable.GetString2(1268168201), (char)(column + 65));

                res = col + StringTable.GetString2(1268168198) + System.Convert.ToString(row);
            }

            return res;
        }

        /// <summary>
        /// Joins two CellReference results with a StringTable separator; the arguments come in the
        /// order first row, first column, last row, last column.
        /// </summary>
        public static string AreaReference(int firstrow, int firstcolumn, int lastrow, int lastcolumn)
        {
            string res = CellReference(firstrow, firstcolumn) + StringTable.GetString2(1267861826) + CellReference(lastrow, lastcolumn);
            return res;
        }

        /// <summary>
        /// With no argument the title is column 1 alone, and with one argument it is that column
        /// alone, through SetPrintTitleColumns(column, 1).
        /// </summary>
        public void SetPrintTitleColumns()
        {
            SetPrintTitleColumns(1, 1);
        }

        public void SetPrintTitleColumns(int column)
        {
            SetPrintTitleColumns(column, 1);
        }

        /// <summary>
        /// Repeats the given number of columns, starting at a one based column, on every page
        /// </summary>
        public void SetPrintTitleColumns(int column, int maxnoofcolumnsperpage)
        {
            // The last column, column + count - 1, must not pass 256. AddressHelper.FormatColumn
            // takes zero-based numbers, so column 2 with count 3 gives 1 and 3, which are the
            // one-based columns 2 to 4. A count of 0 clears the title columns; other bad input,
            // such as column 0 with count 1, changes nothing and throws nothing.
            if (column > 0 && maxnoofcolumnsperpage > 0 && !((column + maxnoofcolumnsperpage - 1) > 256))
            {
                int col1 = column - 1;
                int col2 = column + maxnoofcolumnsperpage - 2;

                PrintTitleColumns = string.Format(StringTable.GetString2(1268168232), AddressHelper.FormatColumn(col1), AddressHelper.FormatColumn(col2));
            }
            else
            {
                if (maxnoofcolumnsperpage == 0)
                {
                    this.PrintTitleColumns = string.Empty;
                }
            }
        }

        public void SetPrintTitles(int firstrow, int firstcolumn, int lastrow, int lastcolumn)
        {
            // Columns must be 1 to 256 and rows 1 to 65536, and reversed ends are swapped.
            // Example: (5, 3, 2, 1) becomes rows 2 to 5 and columns 1 to 3, passed as
            // AreaReference(2, 1, 5, 3). All four zero clears PrintTitles; any other invalid mix
            // throws.
            if (!(firstcolumn < 1 || firstcolumn > 256)
                && !(lastcolumn < 1 || lastcolumn > 256)
                && !(firstrow < 1 || firstrow > 65536)
                && !(lastrow < 1 || lastrow > 65536))
            {
                if (firstrow > lastrow)
                {
                    int tmp = firstrow;
                    firstrow = lastrow;
                    lastrow = tmp;
                }
                if (firstcolumn > lastcolumn)
                {
                    int tmp = firstcolumn;
                    firstcolumn = lastcolumn;
                    lastcolumn = tmp;
                }

                this.PrintTitles = AreaReference(firstrow, firstcolumn, lastrow, lastcolumn);
            }
            else
            {
                if (firstcolumn == 0
                    && lastcolumn == 0
                    && firstrow == 0
                    && lastrow == 0)
                {
                    this.PrintTitles = string.Empty;
                }
                else
                    throw new Exception(StringTable.GetString2(1268168702));
            }
        }

        /// <summary>
        /// The row overloads mirror the column ones: no argument means row 1, and one argument
        /// means that row alone.
        /// </summary>
        public void SetPrintTitleRows()
        {
            SetPrintTitleRows(1, 1);
        }

        public void SetPrintTitleRows(int row)
        {
            SetPrintTitleRows(row, 1);
        }

        /// <summary>
        /// Repeats the given number of rows, starting at a one based row, on every page
        /// </summary>
        public void SetPrintTitleRows(int row, int maxnoofrowsperpage)
        {
            // Rows stay one based here: row 2 with count 3 gives 2 and 4, formatted with the same
            // StringTable range format. The result is stored through FooterText, which holds the
            // title rows. A count of 0 clears them; other bad input does nothing.
            if (row > 0 && maxnoofrowsperpage > 0 && !((row + maxnoofrowsperpage - 1) > 65536))
            {
                int row1 = row;
                int row2 = row + maxnoofrowsperpage - 1;

                FooterText = string.Format(StringTable.GetString2(1268168232), row1, row2);
            }
            else
            {
                if (maxnoofrowsperpage == 0)
                {
                    this.FooterText = string.Empty;
                }
            }
        }

        #endregion

        #region print title

        /// <summary>
        /// Reads and writes the column half of the shared title name. Any exception from
        /// SetTitleColumns is replaced by a new Exception whose message includes the value. This
        /// includes the one SetPrintTitlesName throws when a name cannot be added.
        /// </summary>
        public string PrintTitleColumns
        {
            get { return GetTitleColumns(); }
            set
            {
                try
                {
                    SetTitleColumns(value);
                }
                catch
                {
                    throw new Exception(string.Format(StringTable.GetString2(1268168571), value));
                }
            }
        }

        /// <summary>
        /// FooterText is the row half of the shared title name, not the footer text fields; errors
        /// are rewrapped the same way as in PrintTitleColumns.
        /// </summary>
        public string FooterText
        {
            get { return GetTitleRows(); }
            set
            {
                try
                { SetTitleRows(value); }
                catch
                { throw new Exception(string.Format(StringTable.GetString2(1268168535), value)); }
            }
        }

        /// <summary>
        /// PrintTitles has its own defined name. Reading drops the formula's first character like
        /// the row and column getters, but applies no filter. Writing follows SetPrintTitlesName's
        /// create, update or delete steps with 6 in place of 7.
        /// </summary>
        public string PrintTitles
        {
            get
            {
                HeaderFooterText dr;
                dr = owner.FindDefinedName(StringTable.GetString2(1268174681));
                string str;
                if (dr != null)
                {
                    str = dr.Formula;
                    if (str.Length > 1)
                    {
                        str = str.Remove(0, 1);
                    }
                    else
                    {
                        str = string.Empty;
                    }
                }
                else
                {
                    str = string.Empty;
                }
                return str;
            }
            set
            {
                HeaderFooterText dr = owner.FindDefinedName(StringTable.GetString2(1268174681));
                if (value == null || value == string.Empty)
                {
                    if (dr != null)
                        dr.Delete();
                }
                else
                {
                    if (dr != null)
                    {
                        string str = string.Format(StringTable.GetString2(1268168648), value);
                        dr.Formula = str;
                    }
                    else
                    {
                        dr = owner.GetDefinedNames().AddBuiltIn(6, string.Format(StringTable.GetString2(1268168636), value));
                        if (dr == null)
                        { throw new Exception(string.Format(StringTable.GetString2(1268168494), value)); }
                    }
                }
            }
        }

        /// <summary>
        /// True whenever the PrintTitles name exists, whatever its formula holds.
        /// </summary>
        public bool HasPrintTitles
        {
            get
            {
                HeaderFooterText dr = owner.FindDefinedName(StringTable.GetString2(1268174681));
                bool f = (dr != null);
                return f;
            }
        }

        /// <summary>
        /// HasFooterText and HasPrintTitleColumns check the filtered halves. So a shared name
        /// holding only rows makes HasFooterText true and HasPrintTitleColumns false.
        /// </summary>
        public bool HasFooterText
        {
            get
            {
                string v = FooterText;
                bool f = (v != string.Empty && v != null);
                return f;
            }
        }

        public bool HasPrintTitleColumns
        {
            get
            {
                string v = PrintTitleColumns;
                bool f = (v != string.Empty && v != null);
                return f;
            }
        }
        #endregion

        #region Records
        /// <summary>
        /// Writes 0 when printHeadings is true and 1 when false, the inverse of WriteHeadings,
        /// which reads the same field. In these small writers the size given to hrl is four more
        /// than the second argument of the first aehp call, here 6 and 2.
        /// </summary>
        internal void WriteGridlines(RecordWriter pb, BiffVersion dt)
        {
            RecordBuilder br = pb.hrl(6);
            br.aehp(130, 2);
            br.aehq(this.printHeadings ? 0 : 1);
            pb.ahmm(br);
        }

        internal void WriteHeadings(RecordWriter pb, BiffVersion dt)
        {
            RecordBuilder br = pb.hrl(6);
            br.aehp(43, 2);
            br.aehq(this.printHeadings ? 1 : 0);
            pb.ahmm(br);
        }

        /// <summary>
        /// Writes 1 or 0 from blackAndWhite; noColor is written separately, as a bit in
        /// WritePageSetupRecord.
        /// </summary>
        internal void WriteBlackAndWhite(RecordWriter pb, BiffVersion dt)
        {
            RecordBuilder br = pb.hrl(6);
            br.aehp(42, 2);
            br.aehq(this.blackAndWhite ? 1 : 0);
            pb.ahmm(br);
        }

        /// <summary>
        /// Every margin goes through this shared writer: the number ul and 8, then the double
        /// itself; 12 is again 8 plus 4.
        /// </summary>
        private void WriteMargin(RecordWriter pb, double dt, ushort ul)
        {
            RecordBuilder ps = pb.hrl(12);
            ps.aehp((int)ul, 8);
            ps.aehp(dt);
            pb.ahmm(ps);
        }

        /// <summary>
        /// The four margin writers differ only in the field they pass and the number, 41, 40, 38 or
        /// 39.
        /// </summary>
        private void WriteBottomMargin(RecordWriter pb, BiffVersion dt)
        {
            this.WriteMargin(pb, this.bottomMargin, 41);
        }

        private void WriteTopMargin(RecordWriter pb, BiffVersion dt)
        {
            this.WriteMargin(pb, this.topMargin, 40);
        }

        private void WriteLeftMargin(RecordWriter pb, BiffVersion dt)
        {
            this.WriteMargin(pb, this.leftMargin, 38);
        }

        private void WriteRightMargin(RecordWriter pb, BiffVersion dt)
        {
            this.WriteMargin(pb, this.rightMargin, 39);
        }

        /// <summary>
        /// WriteVerticalCenter and WriteHorizontalCenter write 1 or 0 from their flag, with the
        /// numbers 132 and 131.
        /// </summary>
        private void WriteVerticalCenter(RecordWriter pb, BiffVersion dt)
        {
            RecordBuilder br = pb.hrl(6);
            br.aehp(132, 2);
            br.aehq(this.centerVertically ? 1 : 0);
            pb.ahmm(br);
        }

        private void WriteHorizontalCenter(RecordWriter pb, BiffVersion dt)
        {
            RecordBuilder br = pb.hrl(6);
            br.aehp(131, 2);
            br.aehq(this.centerHorizontally ? 1 : 0);
            pb.ahmm(br);

        }

        /// <summary>
        /// Parts are appended left, center, right, each after its own StringTable prefix, and an
        /// empty part is skipped together with its prefix, so all three empty give an empty string.
        /// The right part is rightFooter, which the Header property sets.
        /// </summary>
        private string GetFooterString()
        {
            string st = string.Empty;
            if (this.leftFooter != string.Empty)
                st = st + StringTable.GetString2(1268168450) + this.leftFooter;
            if (this.centerFooter != string.Empty)
                st = st + StringTable.GetString2(1268166905) + this.centerFooter;
            if (this.rightFooter != string.Empty)
                st = st + StringTable.GetString2(1268166896) + this.rightFooter;
            string str = st;
            return str;
        }

        /// <summary>
        /// Same layout as GetFooterString, with centerHeader, set through PrintArea, as the middle
        /// part.
        /// </summary>
        private string GetHeaderString()
        {
            string st = string.Empty;
            if (this.leftHeader != string.Empty)
                st = st + StringTable.GetString2(1268168450) + this.leftHeader;
            if (this.centerHeader != string.Empty)
                st = st + StringTable.GetString2(1268166905) + this.centerHeader;
            if (this.rightHeader != string.Empty)
                st = st + StringTable.GetString2(1268166896) + this.rightHeader;
            string str = st;
            return str;
        }

        /// <summary>
        /// The size depends on the string layout. Biff5 reserves a one-byte length plus one unit
        /// per character. Other versions reserve a two-byte length, a one-byte flag of 1 and two
        /// units per character. Example: a 10-character footer gives 15 for Biff5 and 27 otherwise,
        /// and the second argument of aehp is 4 less, 11 or 23.
        /// </summary>
        private void WriteFooter(RecordWriter pb, BiffVersion dt)
        {
            string s = GetFooterString();
            int len1 = s.Length;
            int len2;
            if (dt == BiffVersion.Biff5)
            {
                len2 = 5 + len1;
            }
            else
            {
                len2 = 7 + len1 * 2;
            }

            RecordBuilder br1 = pb.hrl(len2);
            br1.aehp(21, len2 - 4);

            if (dt == BiffVersion.Biff5)
            {
                br1.aehp((byte)len1);
                br1.alvz(s);
            }
            else
            {
                br1.aehp((ushort)len1);
                br1.aehp((byte)1);
                br1.aehq(s);
            }
            pb.ahmm(br1);

        }

        /// <summary>
        /// Same layout and size rule as WriteFooter, with 20 in place of 21 and the header string.
        /// </summary>
        private void WriteHeader(RecordWriter pb, BiffVersion dt)
        {
            string s = GetHeaderString();
            int len1 = s.Length;
            int len2;
            if (dt == BiffVersion.Biff5)
            {
                len2 = 5 + len1;
            }
            else
            {
                len2 = 7 + len1 * 2;
            }

            RecordBuilder br = pb.hrl(len2);
            br.aehp(20, len2 - 4);

            if (dt == BiffVersion.Biff5)
            {
                br.aehp((byte)len1);
                br.alvz(s);
            }
            else
            {
                br.aehp((ushort)len1);
                br.aehp((byte)1);
                br.aehq(s);
            }
            pb.ahmm(br);

        }

        /// <summary>
        /// Fixed size 38, with 34 as the second argument. The fields follow in order: first page,
        /// zoom, 1, fit width, fit height, the option bits, 600 twice, header margin, footer margin
        /// and 1. The option word ORs scaling unshifted and orientation shifted by 1, then noColor,
        /// draftQuality and printNotes at bits 3, 4 and 5. For example, with only noColor and
        /// printNotes true, those flags add 8 + 32 = 40 to the bits of the two enums.
        /// </summary>
        internal void WritePageSetupRecord(RecordWriter pb, BiffVersion dt)
        {
            RecordBuilder br = pb.hrl(38);
            br.aehp(161, 34);
            br.aehq((int)this.firstPage);
            br.aehq((int)this.zoom);
            br.aehq(1);
            br.aehp(this.fitWidth);
            br.aehp(this.fitHeight);
            br.aehq((int)this.scaling | (int)this.orientation << 1
            | (this.noColor ? 1 : 0) << 3
            | (this.draftQuality ? 1 : 0) << 4
            | (this.printNotes ? 1 : 0) << 5);
            br.aehq(600);
            br.aehq(600);
            br.aehp(this.headerMargin);
            br.aehp(this.footerMargin);
            br.aehq(1);
            pb.ahmm(br);

        }

        /// <summary>
        /// Writes the margins in the order bottom, top, right, left, then vertical and horizontal
        /// centring, footer and header. The gridlines, headings, black-and-white and page setup
        /// writers are not called here.
        /// </summary>
        internal void WriteAllRecords(RecordWriter pb, BiffVersion dt)
        {
            this.WriteBottomMargin(pb, dt);
            this.WriteTopMargin(pb, dt);
            this.WriteRightMargin(pb, dt);
            this.WriteLeftMargin(pb, dt);
            this.WriteVerticalCenter(pb, dt);
            this.WriteHorizontalCenter(pb, dt);
            this.WriteFooter(pb, dt);
            this.WriteHeader(pb, dt);
        }
        #endregion

        #region PrintSettingsBase
        // The contract's members are the setters of the properties above, taken by type in the
        // order the properties stand: the three enums, the six margins, the six header and footer
        // parts, the centring, the fit sizes and zoom, the other print flags, the print titles
        // and their helpers; IsEnabled and IsVisible read whether titles are set.
        void PrintSettingsBase.SetValue(PaperOrientation value) { Orientation = value; }
        void PrintSettingsBase.SetValue(PrintScaling value) { Scaling = value; }
        void PrintSettingsBase.SetValue(FirstPageNumber value) { FirstPage = value; }
        void PrintSettingsBase.SetValue(double value) { BottomMargin = value; }
        void PrintSettingsBase.SetRange(double value) { TopMargin = value; }
        void PrintSettingsBase.SetOffset(double value) { LeftMargin = value; }
        void PrintSettingsBase.SetAlignment(double value) { RightMargin = value; }
        void PrintSettingsBase.SetMargin(double value) { HeaderMargin = value; }
        void PrintSettingsBase.SetEnabled(double value) { FooterMargin = value; }
        void PrintSettingsBase.SetValue(string value) { RightHeader = value; }
        void PrintSettingsBase.SetRange(string value) { PrintArea = value; }
        void PrintSettingsBase.SetOffset(string value) { LeftHeader = value; }
        void PrintSettingsBase.SetAlignment(string value) { Header = value; }
        void PrintSettingsBase.SetMargin(string value) { CenterFooter = value; }
        void PrintSettingsBase.SetEnabled(string value) { LeftFooter = value; }
        void PrintSettingsBase.SetValue(bool value) { CenterHorizontally = value; }
        void PrintSettingsBase.SetRange(bool value) { CenterVertically = value; }
        /// <summary>
        /// SetValue(int) and SetRange(int) reach the fit-size setters, so they can throw and they
        /// turn fitToPage on; SetOffset(int) reaches Zoom, where 0 means 100 and fitToPage is
        /// turned off.
        /// </summary>
        void PrintSettingsBase.SetValue(int value) { FitToPagesTall = value; }
        void PrintSettingsBase.SetRange(int value) { FitToPagesWide = value; }
        void PrintSettingsBase.SetOffset(int value) { Zoom = value; }
        void PrintSettingsBase.SetOffset(bool value) { PrintHeadings = value; }
        void PrintSettingsBase.SetAlignment(bool value) { BlackAndWhite = value; }
        void PrintSettingsBase.SetMargin(bool value) { NoColor = value; }
        void PrintSettingsBase.SetHeader(string value) { PrintTitleColumns = value; }
        void PrintSettingsBase.SetLabel(string value) { FooterText = value; }
        void PrintSettingsBase.SetText(string value) { PrintTitles = value; }
        void PrintSettingsBase.SetAlignment(int value) { SetPrintTitleColumns(value); }
        void PrintSettingsBase.SetValue(int first, int second) { SetPrintTitleColumns(first, second); }
        void PrintSettingsBase.SetMargin(int value) { SetPrintTitleRows(value); }
        void PrintSettingsBase.SetRange(int first, int second) { SetPrintTitleRows(first, second); }
        /// <summary>
        /// The four arguments go to SetPrintTitles in the order first row, first column, last row,
        /// last column, whatever their names here, so out-of-range values throw unless all four are
        /// 0.
        /// </summary>
        void PrintSettingsBase.SetValue(int left, int top, int right, int bottom) { SetPrintTitles(left, top, right, bottom); }
        void PrintSettingsBase.SetEnabled(bool value) { DraftQuality = value; }
        bool PrintSettingsBase.IsEnabled() { return HasPrintTitles; }
        void PrintSettingsBase.SetHeader(bool value) { PrintNotes = value; }
        /// <summary>
        /// IsEnabled reports whether the PrintTitles name exists, and IsVisible reports whether the
        /// column half of the shared title name is non-empty.
        /// </summary>
        bool PrintSettingsBase.IsVisible() { return HasPrintTitleColumns; }
        void PrintSettingsBase.SetLabel(bool value) { FitToPage = value; }
        #endregion
    }



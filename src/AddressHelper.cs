/*
 * Converts between spreadsheet cell addresses in A1 style and zero-based row and column numbers,
 * on a grid of 256 columns by 65536 rows. TryParseAddress reads one end of a reference, and its
 * rangePart argument lets an end of a range leave out its column or its row. The Format methods go
 * the other way. FormatAddressRange chooses a column-only, row-only or cell form, and builds the
 * last of these from FormatCellAddress and FormatColumn.
 */
using System;

internal sealed class AddressHelper
{

    public AddressHelper()
    {
    }

    /// <summary>
    /// With rangePart 1, a missing column or row becomes the first one (1). With 2 it becomes the
    /// last one (256 or 65536). Any other value requires both parts. On success the outputs are
    /// zero-based, so "$B$3" gives column 1 and row 2, both absolute.
    /// </summary>
    public static bool TryParseAddress(string text, int rangePart, out int row, out int column, out bool rowAbsolute, out bool columnAbsolute)
    {
        rowAbsolute = false;
        columnAbsolute = false;
        row = 0;
        column = 0;

        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        // Upper-casing first lets lowercase letters through.
        text = text.ToUpper();

        int length = text.Length;
        int position = 0;
        columnAbsolute = text[position] == '$';
        if (columnAbsolute)
        {
            position++;
        }

        if (position >= length)
        {
            return false;
        }

        char current = text[position];
        if (current >= 'A' && current <= 'Z')
        {
            // Reads at most two letters in base 26 with A as 1. "AB" gives 1*26+2 = 28, which
            // becomes 27 after the shift to zero-based. "IW" gives 257 and fails the later column
            // check.
            column = current - 'A' + 1;
            position++;
            if (position < length)
            {
                current = text[position];
                if (current >= 'A' && current <= 'Z')
                {
                    column = column * 26 + current - 'A' + 1;
                    position++;
                }
            }

            if (position < length)
            {
                // A dollar sign between the letters and the digits marks the row absolute. A
                // trailing dollar sign with nothing after it fails.
                rowAbsolute = text[position] == '$';
                if (rowAbsolute)
                {
                    position++;
                    if (position >= length)
                    {
                        return false;
                    }
                }
            }
        }
        else if (rangePart == 1)
        {
            // With no letter this is a row-only end, such as "5" or "$5". A leading dollar sign
            // then belongs to the row, so it is carried into rowAbsolute.
            column = 1;
            rowAbsolute = columnAbsolute;
        }
        else if (rangePart == 2)
        {
            column = 256;
            rowAbsolute = columnAbsolute;
        }
        else
        {
            return false;
        }

        if (position >= length)
        {
            if (rangePart == 1)
            {
                // A column-only end, such as "C" or "$C", gets its row filled in the same way, and
                // the row takes the column's dollar sign.
                row = 1;
                rowAbsolute = columnAbsolute;
            }
            else if (rangePart == 2)
            {
                row = 65536;
                rowAbsolute = columnAbsolute;
            }
            else
            {
                return false;
            }
        }
        else
        {
            text = text.Substring(position, text.Length - position);
            try
            {
                // Any remainder that is not a whole integer, such as "1B" from "A1B", throws here
                // and is reported as false.
                row = Convert.ToInt32(text);
            }
            catch
            {
                return false;
            }
        }

        // The bounds are checked in 1-based terms, before the shift to zero-based.
        if (row < 1 || row > 65536)
        {
            return false;
        }

        if (column < 1 || column > 256)
        {
            return false;
        }

        column = column - 1;
        row = row - 1;
        return true;
    }

    public static string FormatColumn(int column)
    {
        // Inverts the parser's letter reading: 0 is A, 25 is Z, and 26 onward takes two letters.
        bool outOfRange = column < 0 || column > 255;
        if (outOfRange)
        {
            throw new Exception(StringTable.GetString2(1268162803));
        }

        bool twoLetters = column > 25;
        string text;

        if (twoLetters)
        {
            // For column 27, 27/26-1 = 0 gives 'A' and 27%26 = 1 gives 'B'.
            text = string.Format(StringTable.GetString2(1268168253), (char)(column / 26 - 1 + 'A'), (char)(column % 26 + 'A'));
        }
        else
        {
            text = string.Format(StringTable.GetString2(1267886506), (char)(column + 'A'));
        }

        return text;
    }

    public static string FormatCellAddress(int row, int column, bool rowAbsolute, bool columnAbsolute)
    {
        string columnText;

        bool outOfRange = row < 0 || row > 65535;
        if (outOfRange)
        {
            throw new Exception(StringTable.GetString2(1268162776));
        }

        // FormatColumn checks the column range. The row is written 1-based.
        columnText = string.Format(StringTable.GetString2(1268168253), columnAbsolute ? StringTable.GetString2(1268168198) : string.Empty, FormatColumn(column));

        string address = string.Format(StringTable.GetString2(1268168664), columnText, rowAbsolute ? StringTable.GetString2(1268168198) : string.Empty, row + 1);

        return address;
    }

    public static string FormatAddressRange(int firstRow, int firstColumn, int lastRow, int lastColumn, bool firstRowAbsolute, bool firstColumnAbsolute, bool lastRowAbsolute, bool lastColumnAbsolute)
    {
        // This test runs first, so a range spanning every row and every column is written in
        // column form, and the row flags go unused there.
        bool wholeColumns = firstRow == 0 && lastRow == 65535;

        string firstText, lastText, result;

        if (wholeColumns)
        {
            firstText = string.Format(StringTable.GetString2(1268168253), firstColumnAbsolute ? StringTable.GetString2(1268168198) : string.Empty, FormatColumn(firstColumn));

            lastText = string.Format(StringTable.GetString2(1268168253), lastColumnAbsolute ? StringTable.GetString2(1268168198) : string.Empty, FormatColumn(lastColumn));

            result = string.Format(StringTable.GetString2(1268162752), firstText, lastText);
        }
        else
        {
            // The row bounds are checked here because this branch does not call FormatCellAddress,
            // which would otherwise check them.
            bool wholeRows = firstColumn == 0 && lastColumn == 255;
            if (wholeRows)
            {
                bool outOfRange = firstRow < 0 || firstRow > 65535 || lastRow < 0 || lastRow > 65535;
                if (outOfRange)
                {
                    throw new Exception(StringTable.GetString2(1268162776));
                }

                result = string.Format(StringTable.GetString2(1268162738), firstRowAbsolute ? StringTable.GetString2(1268168198) : string.Empty, firstRow + 1, lastRowAbsolute ? StringTable.GetString2(1268168198) : string.Empty, lastRow + 1);
            }
            else
            {
                result = string.Format(StringTable.GetString2(1268162752), FormatCellAddress(firstRow, firstColumn, firstRowAbsolute, firstColumnAbsolute), FormatCellAddress(lastRow, lastColumn, lastRowAbsolute, lastColumnAbsolute));
            }
        }

        return result;
    }
}

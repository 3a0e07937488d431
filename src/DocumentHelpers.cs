using System;

internal sealed class DocumentHelpers
{
    public DocumentHelpers()
        : base()
    {
    }

    /// <summary>
    /// The pair form is replaced first. After that, every lone newline becomes a carriage return.
    /// </summary>
    public static string NormalizeNewlines(string text)
    {
        text = text.Replace(StringTable.GetString2(1267872370), StringTable.GetString2(1268175262));
        text = text.Replace('\n', '\r');
        return text;
    }

    /// <summary>
    /// In the 1900 system, serials 0 to 59 are shifted up one because the spreadsheet count
    /// includes a nonexistent 29 Feb 1900. For example, 1 becomes OA day 2, 1 Jan 1900.
    /// </summary>
    public static DateTime DateFromSerial(double serial, bool use1904)
    {
        if (!use1904 && serial >= 0d && serial < 60d)
        {
            serial++;
        }

        if (use1904)
        {
            // The 1904 system counts 1462 days later.
            serial += 1462d;
        }

        return DateTime.FromOADate(serial);
    }

    public static double DateToSerial(DateTime date, bool use1904)
    {
        double serial = date.ToOADate();
        // The inverse of the shift above, applied to OA values 1 to 60.
        if (serial >= 1d && serial < 61d)
        {
            serial--;
        }

        if (use1904)
        {
            serial -= 1462d;
        }

        return serial;
    }
}

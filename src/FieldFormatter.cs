using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Gives fields their results during layout: a page or section number in a numbering style, the
/// date or time in the field's picture (\@ switch), or a symbol (SYMBOL code \f font). The new
/// result takes the format of the old result's first run.
/// </summary>
internal static class FieldFormatter
{
    /// <summary>
    /// A number in a numbering style: digits, letters (a … z, aa …), roman numerals, ordinals or
    /// words.
    /// </summary>
    public static string Format(int number, BulletKind style)
    {
        switch (style)
        {
            case BulletKind.UpperRoman:
                return RomanNumerals.ToRoman(number);
            case BulletKind.LowerRoman:
                return RomanNumerals.ToRomanAlternate(number);
            case BulletKind.UpperLetter:
            case BulletKind.LowerLetter:
            {
                int index = Math.Max(0, number - 1);
                string letters = new string((char)('a' + index % 26), index / 26 + 1);
                return style == BulletKind.UpperLetter ? letters.ToUpperInvariant() : letters;
            }
            case BulletKind.Ordinal:
                return RomanNumerals.ToOrdinalSuffixed(number);
            case BulletKind.CardinalText:
                return RomanNumerals.ToWords(number);
            case BulletKind.OrdinalText:
                return RomanNumerals.ToOrdinalWords(number);
            default:
                return number.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The field's result: the number in the style.</summary>
    public static void Format(ElementWrapper field, int number, BulletKind style)
    {
        SetResult(field, Format(number, style), null);
    }

    /// <summary>
    /// The field's result: the date (or time) in the field's date picture, else in the culture's
    /// short date (or time) pattern.
    /// </summary>
    public static void Format(ElementWrapper field, DateTime value)
    {
        string picture = GetSwitch(field.GetCode(), '@');
        string text;
        if (picture != null)
        {
            text = value.ToString(ToNetPattern(picture), CultureInfo.CurrentCulture);
        }
        else if (field.GetFieldType() == SautinSoft.Document.FieldType.Time)
        {
            text = value.ToString("t", CultureInfo.CurrentCulture);
        }
        else
        {
            text = value.ToString("d", CultureInfo.CurrentCulture);
        }
        SetResult(field, text, null);
    }

    /// <summary>
    /// A SYMBOL field's result: the character of its code (decimal, or hexadecimal with 0x), in
    /// the font its \f switch names.
    /// </summary>
    public static void Format(ElementWrapper field)
    {
        string[] parts = field.GetCode().Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
        {
            return;
        }
        int code;
        string number = parts[1];
        bool parsed = number.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
            ? int.TryParse(number.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code)
            : int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out code);
        if (!parsed || code <= 0 || code > 0x10FFFF)
        {
            return;
        }
        SetResult(field, char.ConvertFromUtf32(code), GetSwitch(field.GetCode(), 'f'));
    }

    /// <summary>
    /// Replaces the field's result by one run of the text, in the format of the result's first run
    /// (or the field's own), with the font where one is given.
    /// </summary>
    private static void SetResult(ElementWrapper field, string text, string font)
    {
        ViewSettings format = null;
        foreach (ContainerNode2 inline in field.GetResult())
        {
            format = inline.GetFormatting();
            break;
        }
        format = (format ?? field.GetFormatting()).alcc();
        if (font != null)
        {
            format.SetFontName(font);
        }
        field.GetResult().Clear();
        Area run = new Area(field.squ(), text);
        run.SetSettings(format);
        field.GetResult().Add(run);
    }

    /// <summary>
    /// The argument of a switch of a field code (\@ "picture", \f Font), without quotes; null where
    /// the code has no such switch.
    /// </summary>
    private static string GetSwitch(string code, char name)
    {
        string mark = "\\" + name;
        int at = code.IndexOf(mark, StringComparison.Ordinal);
        if (at < 0)
        {
            return null;
        }
        int i = at + mark.Length;
        while (i < code.Length && char.IsWhiteSpace(code[i]))
        {
            i++;
        }
        if (i >= code.Length)
        {
            return null;
        }
        if (code[i] == '"')
        {
            int end = code.IndexOf('"', i + 1);
            return end < 0 ? code.Substring(i + 1) : code.Substring(i + 1, end - i - 1);
        }
        int stop = i;
        while (stop < code.Length && !char.IsWhiteSpace(code[stop]))
        {
            stop++;
        }
        return code.Substring(i, stop - i);
    }

    /// <summary>
    /// A Word date picture as a .NET custom pattern: the letters mean the same, except the
    /// AM/PM marks; text in single quotes stays literal.
    /// </summary>
    private static string ToNetPattern(string picture)
    {
        StringBuilder pattern = new StringBuilder();
        for (int i = 0; i < picture.Length; i++)
        {
            if (string.Compare(picture, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
            {
                pattern.Append("tt");
                i += 4;
            }
            else if (picture[i] == '\'')
            {
                int end = picture.IndexOf('\'', i + 1);
                if (end < 0)
                {
                    end = picture.Length;
                }
                pattern.Append('\'').Append(picture, i + 1, Math.Max(0, end - i - 1)).Append('\'');
                i = end;
            }
            else
            {
                pattern.Append(picture[i]);
            }
        }
        return pattern.ToString();
    }
}

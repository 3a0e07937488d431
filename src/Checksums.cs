using System;
using System.Drawing;
using System.Globalization;
using System.Text;

/// <summary>
/// Helpers of the HTML converter: rounding, reading the tokens of a CSS value, lengths, colours,
/// alignments and font names, and a checksum of a byte string.
/// </summary>
internal static class Checksums
{
    /// <summary>No extra delimiter for the token readers.</summary>
    private const int NoDelimiter = -1111;

    /// <summary>The value rounded to the nearest whole number (halves away from zero).</summary>
    internal static int uyo(double value)
    {
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }

    internal static int RoundToInt(double value)
    {
        return uyo(value);
    }

    internal static int ToInt(double value)
    {
        return uyo(value);
    }

    /// <summary>The leading whole number of the text (0 when it starts with no digit).</summary>
    internal static int ToInt(TextBuffer2 text)
    {
        int value = 0;
        int i = 0;
        while (i < text.wsu && text.wst[i] == (byte)' ')
        {
            i++;
        }
        bool negative = i < text.wsu && text.wst[i] == (byte)'-';
        if (negative)
        {
            i++;
        }
        while (i < text.wsu && text.wst[i] >= (byte)'0' && text.wst[i] <= (byte)'9')
        {
            value = value * 10 + (text.wst[i] - '0');
            i++;
        }
        return negative ? -value : value;
    }

    /// <summary>The number of the font in the font table (added when new).</summary>
    internal static int ToInt(string fontName, DocumentContext2 fonts)
    {
        return uyo(fontName, fonts);
    }

    /// <summary>The number of the font in the font table (added when new).</summary>
    internal static int uyo(string fontName, DocumentContext2 fonts)
    {
        return fonts.IndexOf(fontName);
    }

    /// <summary>The name of font number index, or an empty name when there is none.</summary>
    internal static string uyo(int index, DocumentContext2 fonts)
    {
        return index >= 0 && index < fonts.unp() ? fonts[index].xtg : string.Empty;
    }

    private static bool IsSpace(byte value)
    {
        return value == (byte)' ' || value == (byte)'\t' || value == (byte)'\r' || value == (byte)'\n';
    }

    /// <summary>
    /// Reads the next token of source (from position up to end) into token: blanks and commas
    /// separate tokens, and so does delimiter when it is a byte value. position moves past it.
    /// </summary>
    internal static void uyo(TextBuffer2 source, ref int position, int end, TextBuffer2 token, int delimiter)
    {
        ReadToken(source, ref position, end, token, delimiter, false, false);
    }

    /// <summary>
    /// As uyo, but for a font name when fontName is set: a quoted name is read whole, and an
    /// unquoted one runs up to the next comma, blanks included.
    /// </summary>
    internal static void uyo(TextBuffer2 source, ref int position, int end, TextBuffer2 token, int delimiter, bool fontName)
    {
        ReadToken(source, ref position, end, token, delimiter, fontName, false);
    }

    /// <summary>
    /// As uyo, but a token that opens a parenthesis runs to its close, so "rgb(1, 2, 3)" is one
    /// token.
    /// </summary>
    internal static void uyp(TextBuffer2 source, ref int position, int end, TextBuffer2 token, int delimiter)
    {
        ReadToken(source, ref position, end, token, delimiter, false, true);
    }

    private static void ReadToken(TextBuffer2 source, ref int position, int end, TextBuffer2 token, int delimiter, bool fontName, bool groups)
    {
        token.akku();
        if (end > source.wsu)
        {
            end = source.wsu;
        }
        while (position < end && (IsSpace(source.wst[position]) || source.wst[position] == (byte)','))
        {
            position++;
        }
        if (position < end && fontName && (source.wst[position] == (byte)'"' || source.wst[position] == (byte)'\''))
        {
            byte quote = source.wst[position++];
            while (position < end && source.wst[position] != quote)
            {
                token.wsw(source.wst[position++]);
            }
            position++;
            return;
        }
        int depth = 0;
        while (position < end)
        {
            byte value = source.wst[position];
            if (depth == 0 && (value == (byte)',' || value == (byte)';' || (delimiter >= 0 && delimiter < 256 && value == delimiter) || (!fontName && IsSpace(value))))
            {
                break;
            }
            if (groups && value == (byte)'(')
            {
                depth++;
            }
            else if (groups && value == (byte)')' && depth > 0)
            {
                depth--;
            }
            token.wsw(value);
            position++;
        }
        if (fontName)
        {
            while (token.wsu > 0 && IsSpace(token.wst[token.wsu - 1]))
            {
                token.wsu--;
            }
        }
    }

    /// <summary>
    /// Reads the next part of a font shorthand into token: parts are separated by blanks, commas
    /// and '/', and a quoted family name is one part.
    /// </summary>
    internal static void uyq(TextBuffer2 source, ref int position, TextBuffer2 token)
    {
        token.akku();
        while (position < source.wsu && (IsSpace(source.wst[position]) || source.wst[position] == (byte)',' || source.wst[position] == (byte)'/'))
        {
            position++;
        }
        if (position < source.wsu && (source.wst[position] == (byte)'"' || source.wst[position] == (byte)'\''))
        {
            byte quote = source.wst[position++];
            while (position < source.wsu && source.wst[position] != quote)
            {
                token.wsw(source.wst[position++]);
            }
            position++;
            return;
        }
        while (position < source.wsu && !IsSpace(source.wst[position]) && source.wst[position] != (byte)',' && source.wst[position] != (byte)'/' && source.wst[position] != (byte)';')
        {
            token.wsw(source.wst[position++]);
        }
    }

    /// <summary>The leading number of the text (0 when it has none).</summary>
    internal static float uyq(TextBuffer2 text)
    {
        string value = text.akkw().Trim();
        int end = 0;
        while (end < value.Length && (char.IsDigit(value[end]) || value[end] == '.' || (end == 0 && value[end] == '-')))
        {
            end++;
        }
        float number;
        return end > 0 && float.TryParse(value.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0f;
    }

    /// <summary>
    /// Takes a colour token from text at position into color: true when the token there is a
    /// colour (then position moves past it), false when it is something else.
    /// </summary>
    internal static bool uyo(TextBuffer2 text, ref int position, int end, TextBuffer2 color)
    {
        int start = position;
        TextBuffer2 token = new TextBuffer2(32);
        uyp(text, ref start, end, token, NoDelimiter);
        if (token.wsu == 0 || !TryParseColor(token.akkw(), out _))
        {
            return false;
        }
        color.akku();
        color.wsw(token);
        position = start;
        return true;
    }

    /// <summary>The sum of the bytes up to the first zero byte (the text written in place).</summary>
    internal static int uyp(TextBuffer2 text)
    {
        int sum = 0;
        for (int i = 0; i < text.wst.Length && text.wst[i] != 0; i++)
        {
            sum += text.wst[i];
        }
        return sum;
    }

    /// <summary>
    /// A length in pixels: a number with px or no unit as it is, pt, in, cm and mm converted at 96
    /// pixels an inch.
    /// </summary>
    internal static float ajxd(TextBuffer2 text)
    {
        string value = text.akkw().Trim().ToLowerInvariant();
        float number = uyq(text);
        if (value.EndsWith("pt"))
        {
            return number * 96f / 72f;
        }
        if (value.EndsWith("in"))
        {
            return number * 96f;
        }
        if (value.EndsWith("cm"))
        {
            return number * 96f / 2.54f;
        }
        if (value.EndsWith("mm"))
        {
            return number * 96f / 25.4f;
        }
        return number;
    }

    /// <summary>A horizontal alignment keyword (left, right, center, middle, justify).</summary>
    internal static RtfConverter.Anchor ajxe(TextBuffer2 text)
    {
        if (text.akld("left") == 0)
        {
            return RtfConverter.Anchor.Left;
        }
        if (text.akld("right") == 0)
        {
            return RtfConverter.Anchor.Right;
        }
        if (text.akld("center") == 0 || text.akld("middle") == 0)
        {
            return RtfConverter.Anchor.Center;
        }
        if (text.akld("justify") == 0)
        {
            return RtfConverter.Anchor.Justify;
        }
        return RtfConverter.Anchor.Undefined;
    }

    /// <summary>A vertical alignment keyword (top, middle, center, bottom).</summary>
    internal static RtfConverter.Anchor ajxf(TextBuffer2 text)
    {
        if (text.akld("top") == 0)
        {
            return RtfConverter.Anchor.Top;
        }
        if (text.akld("middle") == 0 || text.akld("center") == 0)
        {
            return RtfConverter.Anchor.Center;
        }
        if (text.akld("bottom") == 0)
        {
            return RtfConverter.Anchor.Bottom;
        }
        return RtfConverter.Anchor.Undefined;
    }

    /// <summary>Cleans a font name in place: quotes and surrounding blanks are removed.</summary>
    internal static void ajxg(TextBuffer2 text)
    {
        string name = text.akkw().Trim().Trim('"', '\'').Trim();
        text.akku();
        text.wsw(name);
    }

    /// <summary>
    /// The number of the colour in the colour table (added when new): "#rrggbb", "#rgb",
    /// "rgb(r, g, b)" or a colour name. A text that is no colour gives -1.
    /// </summary>
    internal static int ResolveColor(TextBuffer2 text, ConversionContext colors)
    {
        Color color;
        return TryParseColor(text.akkw(), out color) ? colors.IndexOf(color) : -1;
    }

    private static bool TryParseColor(string text, out Color color)
    {
        color = Color.Empty;
        string value = text.Trim();
        if (value.Length == 0)
        {
            return false;
        }
        if (value.StartsWith("rgb", StringComparison.OrdinalIgnoreCase))
        {
            int open = value.IndexOf('(');
            int close = value.IndexOf(')');
            if (open < 0 || close < open)
            {
                return false;
            }
            string[] parts = value.Substring(open + 1, close - open - 1).Split(',');
            if (parts.Length < 3)
            {
                return false;
            }
            int[] rgb = new int[3];
            for (int i = 0; i < 3; i++)
            {
                string part = parts[i].Trim();
                double number;
                bool percent = part.EndsWith("%");
                if (!double.TryParse(percent ? part.TrimEnd('%') : part, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
                rgb[i] = Math.Max(0, Math.Min(255, uyo(percent ? number * 255 / 100 : number)));
            }
            color = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
            return true;
        }
        // A bare six-digit hex value is read as if it had its '#'.
        if (value[0] != '#' && value.Length == 6 && IsHex(value))
        {
            value = "#" + value;
        }
        try
        {
            color = ColorTranslator.FromHtml(value);
            return !color.IsEmpty && (value[0] == '#' || color.IsKnownColor || color.IsNamedColor);
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool IsHex(string value)
    {
        foreach (char c in value)
        {
            if (!Uri.IsHexDigit(c))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>The level of a word-processor list value ("l0 level2 lfo1" gives 2; 0 when none).</summary>
    internal static int ParseLevel(TextBuffer2 value)
    {
        string text = value.akkw();
        int index = text.IndexOf("level", StringComparison.OrdinalIgnoreCase);
        if (index < 0)
        {
            return 0;
        }
        int level = 0;
        for (int i = index + 5; i < text.Length && char.IsDigit(text[i]); i++)
        {
            level = level * 10 + (text[i] - '0');
        }
        return level;
    }

    /// <summary>
    /// The label text carried in a word-processor list value: what follows its list, level and
    /// override parts (empty when there is none).
    /// </summary>
    internal static string ParseBulletText(TextBuffer2 value)
    {
        StringBuilder label = new StringBuilder();
        foreach (string part in value.akkw().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string lower = part.ToLowerInvariant();
            bool listPart = (lower.Length > 1 && lower[0] == 'l' && char.IsDigit(lower[1])) || lower.StartsWith("level") || lower.StartsWith("lfo");
            if (!listPart)
            {
                label.Append(part);
            }
        }
        return label.ToString();
    }
}

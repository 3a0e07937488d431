/*
 * Tokenizes PDF and PostScript bytes one token at a time: __nb102feecc1b5e94abbbc696c skips
 * whitespace and % comments, reads the next token and stores its kind, text, number and string
 * bytes in fields, which the getters return until the next advance. Both string forms are decoded
 * to bytes and also to Latin-1 text. Names written with a slash go through ColorTables.DecodeName.
 * After an inline image's ID operator, the caller uses ReadInlineData instead of advancing; it
 * takes the raw bytes up to EI and moves past them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Splits PDF and PostScript syntax (content streams, CMaps, Type 4 functions) into tokens:
/// numbers, strings, names, bare words and the brackets of arrays, dictionaries and procedures.
/// </summary>
internal sealed class BitReader
{
    public enum TokenKind
    {
        Number,
        String,
        /// <summary>A bare word: an operator or a keyword.</summary>
        Name,
        /// <summary>A name written with a slash.</summary>
        LiteralName,
        ArrayStart,
        ArrayEnd,
        DictStart,
        DictEnd,
        BlockStart,
        BlockEnd,
    }

    private readonly byte[] data;
    /// <summary>
    /// Index of the next unread byte. Every reader moves it forward past what it consumed.
    /// </summary>
    private int position;
    private TokenKind kind;
    private string text;
    private double number;
    /// <summary>
    /// Set only by the two string readers, so it still holds the last string's bytes after later
    /// tokens of other kinds.
    /// </summary>
    private byte[] bytes;

    public BitReader(byte[] data)
    {
        // Null data becomes an empty array, so the first advance simply returns false.
        this.data = data ?? new byte[0];
    }

    private static bool IsWhitespace(int c)
    {
        // The PDF white-space bytes: NUL, tab, LF, FF, CR and space.
        return c == 0 || c == 9 || c == 10 || c == 12 || c == 13 || c == 32;
    }

    private static bool IsDelimiter(int c)
    {
        // These end a bare word. '%' is among them, so a comment written right after a word is not
        // read into it.
        return c == '(' || c == ')' || c == '<' || c == '>' || c == '[' || c == ']' || c == '{' || c == '}' || c == '/' || c == '%';
    }

    /// <summary>Moves to the next token; false at the end of the data.</summary>
    public bool __nb102feecc1b5e94abbbc696c()
    {
        while (position < data.Length)
        {
            int c = data[position];
            if (IsWhitespace(c))
            {
                position++;
            }
            else if (c == '%')
            {
                while (position < data.Length && data[position] != 10 && data[position] != 13) position++;
            }
            else
            {
                break;
            }
        }
        // Only whitespace or comments were left.
        if (position >= data.Length) return false;

        int first = data[position];
        switch (first)
        {
            case '[': position++; kind = TokenKind.ArrayStart; text = "["; return true;
            case ']': position++; kind = TokenKind.ArrayEnd; text = "]"; return true;
            case '{': position++; kind = TokenKind.BlockStart; text = "{"; return true;
            case '}': position++; kind = TokenKind.BlockEnd; text = "}"; return true;
            case '(': ReadLiteralString(); return true;
            case '/':
                position++;
                kind = TokenKind.LiteralName;
                text = ColorTables.DecodeName(ReadWord());
                return true;
            case '<':
                // "<<" opens a dictionary, while a single '<' opens a hex string.
                if (position + 1 < data.Length && data[position + 1] == '<')
                {
                    position += 2; kind = TokenKind.DictStart; text = "<<"; return true;
                }
                ReadHexString();
                return true;
            case '>':
                // ">>" consumes two bytes and a lone '>' one; both are reported as DictEnd with
                // text ">>".
                position += position + 1 < data.Length && data[position + 1] == '>' ? 2 : 1;
                kind = TokenKind.DictEnd; text = ">>";
                return true;
            case ')':
                // A ')' outside any string comes back as a Name whose text is ")".
                position++; kind = TokenKind.Name; text = ")"; return true;
        }

        text = ReadWord();
        // A word is a Number only if it starts like one and parses, so "-3.5" is -3.5, while "-"
        // or "1.2.3" fail and become Names.
        if ((char.IsDigit((char)first) || first == '-' || first == '+' || first == '.')
            && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            kind = TokenKind.Number;
        }
        else
        {
            kind = TokenKind.Name;
        }
        return true;
    }

    public TokenKind __nfff0bb3b3070c64d2773dcc0()
    {
        return kind;
    }

    /// <summary>The text of the current word or name.</summary>
    public string __n6f2283d51752b1180651cd30()
    {
        return text;
    }

    /// <summary>The value of the current number.</summary>
    public double uto()
    {
        return number;
    }

    /// <summary>The bytes of the current string.</summary>
    public byte[] GetBytes()
    {
        return bytes;
    }

    private string ReadWord()
    {
        int start = position;
        while (position < data.Length && !IsWhitespace(data[position]) && !IsDelimiter(data[position])) position++;
        return Encoding.ASCII.GetString(data, start, position - start);
    }

    private void ReadLiteralString()
    {
        List<byte> result = new List<byte>();
        // Counts unbalanced parentheses. For (a(b)c) the inner pair is kept, giving the bytes
        // a(b)c.
        int depth = 1;
        position++;
        while (position < data.Length)
        {
            byte c = data[position++];
            if (c == '(')
            {
                depth++;
            }
            else if (c == ')')
            {
                if (--depth == 0) break;
            }
            else if (c == '\\' && position < data.Length)
            {
                byte e = data[position++];
                switch (e)
                {
                    case (byte)'n': c = 10; break;
                    case (byte)'r': c = 13; break;
                    case (byte)'t': c = 9; break;
                    case (byte)'b': c = 8; break;
                    case (byte)'f': c = 12; break;
                    // A backslash before CR, CR LF or LF continues the line and adds no byte.
                    case 13:
                        if (position < data.Length && data[position] == 10) position++;
                        continue;
                    case 10:
                        continue;
                    default:
                        // Up to three octal digits, truncated to a byte: \101 gives 65, and \0
                        // followed by a non-digit gives 0.
                        if (e >= '0' && e <= '7')
                        {
                            int value = e - '0';
                            for (int i = 0; i < 2 && position < data.Length && data[position] >= '0' && data[position] <= '7'; i++)
                            {
                                value = value * 8 + (data[position++] - '0');
                            }
                            c = (byte)value;
                        }
                        else
                        {
                            // Any other escaped byte, such as \( \) or \\, stands for itself, and
                            // escaped parentheses leave depth unchanged.
                            c = e;
                        }
                        break;
                }
            }
            result.Add(c);
        }
        kind = TokenKind.String;
        bytes = result.ToArray();
        // Code page 28591 is ISO-8859-1, so each byte becomes the char of the same value.
        text = Encoding.GetEncoding(28591).GetString(bytes);
    }

    private void ReadHexString()
    {
        List<byte> result = new List<byte>();
        int high = -1;
        position++;
        while (position < data.Length && data[position] != '>')
        {
            int digit = HexValue(data[position++]);
            // Bytes that are not hex digits, such as whitespace, are skipped.
            if (digit < 0) continue;
            if (high < 0)
            {
                high = digit;
            }
            else
            {
                result.Add((byte)(high * 16 + digit));
                high = -1;
            }
        }
        // An odd digit count pads the last digit as a high nibble, so <ABC> gives AB C0.
        if (high >= 0) result.Add((byte)(high * 16));
        // Steps over the closing '>', or past the end when it is missing.
        position++;
        kind = TokenKind.String;
        bytes = result.ToArray();
        text = Encoding.GetEncoding(28591).GetString(bytes);
    }

    private static int HexValue(int c)
    {
        if (c >= '0' && c <= '9') return c - '0';
        if (c >= 'a' && c <= 'f') return c - 'a' + 10;
        if (c >= 'A' && c <= 'F') return c - 'A' + 10;
        return -1;
    }

    /// <summary>
    /// Reads the data of an inline image, which follows its ID operator up to the EI operator.
    /// </summary>
    public byte[] ReadInlineData()
    {
        // The single whitespace byte after ID separates it from the data and is not part of it.
        if (position < data.Length && IsWhitespace(data[position])) position++;
        int start = position;
        for (int i = start; i + 1 < data.Length; i++)
        {
            if (data[i] == 'E' && data[i + 1] == 'I' && (i == start || IsWhitespace(data[i - 1]))
                && (i + 2 >= data.Length || IsWhitespace(data[i + 2]) || IsDelimiter(data[i + 2])))
            {
                // The whitespace just before EI is dropped, so "ID abc EI" yields abc.
                int end = i > start && IsWhitespace(data[i - 1]) ? i - 1 : i;
                byte[] result = new byte[end - start];
                Array.Copy(data, start, result, 0, result.Length);
                position = i + 2;
                return result;
            }
        }
        // Without an EI, everything left is the data and the reader ends.
        byte[] rest = new byte[data.Length - start];
        Array.Copy(data, start, rest, 0, rest.Length);
        position = data.Length;
        return rest;
    }
}

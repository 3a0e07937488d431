using System;
using System.IO;
using System.Net;
using System.Text;

internal sealed partial class RtfConverter
{
    /// <summary>
    /// Case-insensitive match of pattern against text from start, where '*' matches any run of
    /// bytes. Returns the number of text bytes consumed, or -1 when the pattern is empty or not
    /// fully matched.
    /// </summary>
    private int MatchWildcard(TextBuffer2 text, int start, TextBuffer2 pattern)
    {
        int patternIndex = 0;
        bool inWildcard = false;
        int origin = start;
        byte current;

        if (pattern.wsu < 1)
            return -1;

        while (start < text.wsu)
        {
            if (!(patternIndex < pattern.wsu) && !inWildcard)
                break;

            current = (byte)char.ToLower((char)text.wst[start]);
            if (current == (byte)char.ToLower((char)pattern.wst[patternIndex]))
            {
                if (inWildcard && current != (byte)'*')
                    inWildcard = false;
            }
            else if (pattern.wst[patternIndex] == (byte)'*')
            {
                inWildcard = true;
                // A trailing '*' matches the rest of the text. patternIndex is set to pattern.wsu so
                // the end check accepts it.
                if (pattern.wsu - 1 == patternIndex)
                {
                    patternIndex = pattern.wsu;
                    break;
                }
            }
            else if (inWildcard)
            {
                // Inside a wildcard, this skips ahead to the next occurrence of the current
                // pattern byte. If none is found, start reaches the end and the match fails.
                while (start < text.wsu)
                {
                    current = (byte)char.ToLower((char)text.wst[start]);
                    if (current == (byte)char.ToLower((char)pattern.wst[patternIndex]))
                    {
                        inWildcard = false;
                        break;
                    }
                    start++;
                }
            }
            else
            {
                break;
            }

            start++;
            patternIndex++;
        }

        // A result of zero consumed pattern bytes counts as no match, even if the text was empty.
        if (patternIndex == 0 || patternIndex != pattern.wsu)
            return -1;
        return start - origin;
    }

    /// <summary>
    /// Scans backwards from the end of text, at most limit positions, for value followed by
    /// whitespace, a backslash or a brace. The first such hit is removed by shifting the tail left.
    /// Returns 0 when something was removed, otherwise -1.
    /// </summary>
    private int TryRemoveSubstring(TextBuffer2 text, int limit, string value)
    {
        int result = -1;
        int index = text.wsu - 1;
        TextBuffer2 token = new TextBuffer2();
        token.wsw(value);

        while (index > 0 && limit > 0)
        {
            // The first two bytes are compared before the full match, so value must be at least
            // two bytes long.
            if (text.wst[index] == token.wst[0] && text.wst[index + 1] == token.wst[1])
            {
                if (FindMatchEnd(text, index, index + token.wsu, token) > 0)
                {
                    // Removal needs a delimiter after the token so a longer control word that only
                    // starts with value is left alone.
                    if (text.wsu > index + token.wsu &&
                        (IsWhitespaceOrNewline(text.wst[index + token.wsu]) ||
                         text.wst[index + token.wsu] == (byte)'\\' ||
                         text.wst[index + token.wsu] == (byte)'{' ||
                         text.wst[index + token.wsu] == (byte)'}'))
                    {
                        for (int shift = 0; index + shift < text.wsu - token.wsu; shift++)
                            text.wst[index + shift] = text.wst[index + shift + token.wsu];
                        text.wsu -= token.wsu;
                        result = 0;
                        break;
                    }
                }
            }
            index--;
            limit--;
        }
        return result;
    }

    /// <summary>
    /// Case-insensitive search for pattern in text[start..end). Returns the position just past the
    /// match, or -1. The last byte is checked first as a cheap filter before the full comparison.
    /// </summary>
    private int FindMatchEnd(TextBuffer2 text, int start, int end, TextBuffer2 pattern)
    {
        bool matched = false;

        if (pattern.wsu < 1)
            return -1;

        while (start < text.wsu && start < end)
        {
            byte current = (byte)char.ToLower((char)text.wst[start]);
            if (current == (byte)char.ToLower((char)pattern.wst[0]))
            {
                if ((byte)char.ToLower((char)pattern.wst[pattern.wsu - 1]) ==
                    (byte)char.ToLower((char)text.wst[start + pattern.wsu - 1]))
                {
                    matched = true;
                    for (int k = 0; k < pattern.wsu; k++, start++)
                    {
                        if ((byte)char.ToLower((char)pattern.wst[k]) != (byte)char.ToLower((char)text.wst[start]))
                        {
                            matched = false;
                            break;
                        }
                    }
                }
            }
            start++;
        }

        return matched ? start : -1;
    }

    /// <summary>
    /// Moves position past the element that opens at position, counting nested tags with the same
    /// name. When no matching close is found, position stays just inside the opening tag. Always
    /// returns true.
    /// </summary>
    private bool SkipElement(TextBuffer2 text, ref int position, TextBuffer2 name)
    {
        SkipTag(text, ref position);
        int depth = 1;
        bool found = false;
        int index = position;

        while (depth > 0 && index < text.wsu)
        {
            if (text.wst[index] == (byte)'<' && text.wst[index + 1] == (byte)'/')
            {
                index += 2;
                if (MatchToken(text, ref index, name))
                {
                    depth--;
                    if (depth == 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            else if (text.wst[index] == (byte)'<')
            {
                index++;
                if (MatchToken(text, ref index, name))
                    depth++;
            }
            index++;
        }

        if (found)
        {
            position = index;
            SkipTag(text, ref position);
        }
        return true;
    }

    /// <summary>
    /// Returns the index of the '&lt;' of the closing tag that balances an element already opened
    /// before position. Same-named openings raise the nesting depth. Returns -1 if no balancing tag
    /// exists.
    /// </summary>
    private int FindClosingTag(TextBuffer2 text, int position, string name)
    {
        int tagStart = 0;
        int depth = 1;
        bool found = false;
        int index = position;

        while (depth > 0 && index < text.wsu)
        {
            if (text.wst[index] == (byte)'<' && text.wst[index + 1] == (byte)'/')
            {
                tagStart = index;
                index += 2;
                if (MatchTokenText(text, ref index, name))
                {
                    depth--;
                    if (depth == 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            else if (text.wst[index] == (byte)'<')
            {
                tagStart = index;
                index++;
                if (MatchTokenText(text, ref index, name))
                    depth++;
            }
            index++;
        }

        return found ? tagStart : -1;
    }

    /// <summary>
    /// Advances position to the '&gt;' that closes the tag, counting nested '&lt;' so that angle
    /// brackets inside the tag do not end it early. Position is left on the '&gt;', not past it.
    /// </summary>
    private void SkipTag(TextBuffer2 text, ref int position)
    {
        int opened = 1;
        int closed = 0;
        if (text.wst[position] == (byte)'<')
            position = position + 1;

        while (position < text.wsu)
        {
            if (text.wst[position] == (byte)'>')
                closed++;
            if (text.wst[position] == (byte)'<')
                opened++;
            if (opened == closed)
                break;
            position = position + 1;
        }
    }

    /// <summary>
    /// Same walk as SkipTag, but overwrites every byte of the tag, including both brackets, with
    /// fill.
    /// </summary>
    private void MarkTag(TextBuffer2 text, ref int position, byte fill)
    {
        int opened = 1;
        int closed = 0;
        if (text.wst[position] == (byte)'<')
        {
            text.wst[position] = fill;
            position = position + 1;
        }

        while (position < text.wsu)
        {
            if (text.wst[position] == (byte)'>')
                closed++;
            if (text.wst[position] == (byte)'<')
                opened++;
            text.wst[position] = fill;
            if (opened == closed)
                break;
            position = position + 1;
        }
    }

    /// <summary>
    /// Like MarkTag but overwrites the byte at position unconditionally, whether or not it is
    /// '&lt;'.
    /// </summary>
    private void FillTag(TextBuffer2 text, ref int position, byte fill)
    {
        int opened = 1;
        int closed = 0;
        text.wst[position] = fill;

        while (position < text.wsu)
        {
            if (text.wst[position] == (byte)'>')
                closed++;
            if (text.wst[position] == (byte)'<')
                opened++;
            text.wst[position] = fill;
            if (opened == closed)
                break;
            position = position + 1;
        }
    }

    /// <summary>
    /// Copies bytes up to, but not including, the next '&gt;', then appends a fixed terminator
    /// string.
    /// </summary>
    private void CopyTagContent(TextBuffer2 text, ref int position, TextBuffer2 target)
    {
        while (text.wst[position] != (byte)'>' && position < text.wsu)
        {
            target.wsw(text.wst[position]);
            position = position + 1;
        }
        target.wsw(StringTable.GetString2(1267797810));
    }

    private bool TrySkipTagByName(TextBuffer2 text, ref int position, string name)
    {
        SkipTag(text, ref position);
        return true;
    }

    private void AppendBytesToFile(TextBuffer2 data, string path)
    {
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.Append))
            {
                stream.Write(data.wst, 0, data.wsu);
            }
        }
        catch (Exception)
        {
        }
    }

    private void AppendTextToFile(string text, string path)
    {
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.Append))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns 2 when the name contains either of the two table strings, ignoring case; otherwise
    /// the given value is returned unchanged.
    /// </summary>
    private int GetCodePageFlag(string name, int value)
    {
        int result = value;
        if (name.ToLower().IndexOf(StringTable.GetString2(1267851421)) != -1)
            result = 2;
        else if (name.ToLower().IndexOf(StringTable.GetString2(1267851405)) != -1)
            result = 2;
        return result;
    }

    private void SetLanguage(LanguageId language, ColorTable colorTable)
    {
        switch ((int)language)
        {
            case 1052: colorTable.vlx().Language = 1052; break;
            case 1033: colorTable.vlx().Language = 1033; break;
            case 2057: colorTable.vlx().Language = 2057; break;
            case 2067: colorTable.vlx().Language = 2067; break;
            case 1026: colorTable.vlx().Language = 1026; break;
            case 1038: colorTable.vlx().Language = 1038; break;
            case 1030: colorTable.vlx().Language = 1030; break;
            case 1040: colorTable.vlx().Language = 1040; break;
            case 3082: colorTable.vlx().Language = 3082; break;
            case 1062: colorTable.vlx().Language = 1062; break;
            case 1063: colorTable.vlx().Language = 1063; break;
            case 1031: colorTable.vlx().Language = 1031; break;
            case 1043: colorTable.vlx().Language = 1043; break;
            case 2068: colorTable.vlx().Language = 2068; break;
            case 2070: colorTable.vlx().Language = 2070; break;
            case 1048: colorTable.vlx().Language = 1048; break;
            case 1049: colorTable.vlx().Language = 1049; break;
            case 1058: colorTable.vlx().Language = 1058; break;
            case 1035: colorTable.vlx().Language = 1035; break;
            case 1036: colorTable.vlx().Language = 1036; break;
            case 1029: colorTable.vlx().Language = 1029; break;
            case 1053: colorTable.vlx().Language = 1053; break;
            case 1055: colorTable.vlx().Language = 1055; break;
            case 1032: colorTable.vlx().Language = 1032; break;
            case 1045: colorTable.vlx().Language = 1045; break;
            // For these East Asian and Thai code pages the language falls back to 1033. Instead
            // the code page and the matching RTF font charset (128, 134, 136, 129, 222) are set,
            // and vlq is turned on.
            case 932:
                colorTable.vlx().Language = 1033;
                colorTable.vlq = true;
                colorTable.vlx().yno(932);
                colorTable.vlx().ynn(128);
                break;
            case 936:
                colorTable.vlx().Language = 1033;
                colorTable.vlq = true;
                colorTable.vlx().yno(936);
                colorTable.vlx().ynn(134);
                break;
            case 950:
                colorTable.vlx().Language = 1033;
                colorTable.vlq = true;
                colorTable.vlx().yno(950);
                colorTable.vlx().ynn(136);
                break;
            case 949:
                colorTable.vlx().Language = 1033;
                colorTable.vlq = true;
                colorTable.vlx().yno(949);
                colorTable.vlx().ynn(129);
                break;
            case 874:
                colorTable.vlx().Language = 1033;
                colorTable.vlq = true;
                colorTable.vlx().yno(874);
                colorTable.vlx().ynn(222);
                break;
            // Any language not listed falls back to 1033.
            default:
                colorTable.vlx().Language = 1033;
                break;
        }
    }

    /// <summary>
    /// Returns the scheme and host part of url plus the directory of its path, up to and including
    /// the last '/'. A malformed url yields just the normalized prefix.
    /// </summary>
    private static string GetUrlDirectory(string url)
    {
        int index = 0;
        string result = NormalizeUrlPath(url);
        try
        {
            Uri uri = new Uri(url);
            if (uri.AbsolutePath == StringTable.GetString2(1267868138))
                return result;

            if (uri.AbsolutePath.Length > 1)
            {
                for (index = uri.AbsolutePath.Length - 1; index > 0; index--)
                {
                    if (uri.AbsolutePath[index] == '/')
                        break;
                }
                result += uri.AbsolutePath.Substring(1, index);
            }
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Keeps url up to the first single '/' after any "//" pair, so a scheme's "//" is skipped. A
    /// '/' is appended when none follows the host.
    /// </summary>
    private static string NormalizeUrlPath(string url)
    {
        TextBuffer2 buffer = new TextBuffer2();
        buffer.akku();
        buffer.wsw(url);

        int index;
        for (index = 0; index < buffer.wsu; index++)
        {
            if (buffer.wst[index] == (byte)'/')
            {
                if (index < buffer.wsu - 1)
                {
                    if (buffer.wst[index + 1] != (byte)'/')
                        break;
                    index++;
                }
                else
                {
                    break;
                }
            }
        }

        // Reads wst[index - 1], so an empty url is not supported here.
        if (index == buffer.wsu && buffer.wst[index - 1] != (byte)'/')
            buffer.wsw((byte)'/');

        TextBuffer2 result = new TextBuffer2();
        result.akku();
        result.wsw(buffer, 0, index + 1);
        return result.akkw();
    }

    /// <summary>
    /// Writes both bytes as four hex digits, then appends a separator and the checksum of those
    /// digits.
    /// </summary>
    private void WriteCheckedPair(TextBuffer2 buffer, byte first, byte second)
    {
        buffer.akku();
        WriteHexByte(first, buffer, 0);
        WriteHexByte(second, buffer, 2);
        int checksum = Checksums.uyp(buffer);
        buffer.wsw(StringTable.GetString2(1267851384) + checksum.ToString());
    }

    /// <summary>
    /// Writes value as two lowercase hex digits at offset, then a zero byte. Values of 256 or more
    /// are ignored. The ':' arithmetic maps digits past '9' onto 'a'..'f'.
    /// </summary>
    private void WriteHexByte(int value, TextBuffer2 buffer, int offset)
    {
        if (value < 256)
        {
            buffer.wst[offset] = (byte)(value / 16 + '0');
            if (buffer.wst[offset] > (byte)'9')
                buffer.wst[offset] = (byte)('a' + buffer.wst[offset] - ':');
            buffer.wst[offset + 1] = (byte)(value % 16 + '0');
            if (buffer.wst[offset + 1] > (byte)'9')
                buffer.wst[offset + 1] = (byte)('a' + buffer.wst[offset + 1] - ':');
            buffer.wst[offset + 2] = 0;
        }
    }

    private bool IsLetter(byte value)
    {
        return char.IsLetter((char)value);
    }

    private bool IsWhitespace(byte value)
    {
        return char.IsWhiteSpace((char)value);
    }

    private bool IsPunctuation(byte value)
    {
        return char.IsPunctuation((char)value);
    }

    private bool IsTagDelimiter(byte value)
    {
        return value == (byte)'>' || value == (byte)'<';
    }

    private bool IsWhitespaceOrNewline(byte value)
    {
        return value == (byte)' ' || value == (byte)'\n' || value == (byte)'\r' || value == (byte)'\t';
    }

    private bool IsSpaceOrTab(byte value)
    {
        return value == (byte)' ' || value == (byte)'\t';
    }

    /// <summary>
    /// Defaults to code page 1252 when the charset matches none of the three names; the comparison
    /// ignores case.
    /// </summary>
    private int GetCodePageForCharset(string charset)
    {
        int codePage = 1252;
        if (string.Compare(charset, StringTable.GetString2(1267949173), true) == 0)
            codePage = 1254;
        else if (string.Compare(charset, StringTable.GetString2(1267851383), true) == 0)
            codePage = 1256;
        else if (string.Compare(charset, StringTable.GetString2(1267948859), true) == 0)
            codePage = 1251;
        return codePage;
    }

    /// <summary>
    /// Performs an HTTP request with an empty body, using the shared cookie container when there is
    /// one. Returns an empty string on any failure and logs to DefaultRoot while IsDirty is set.
    /// </summary>
    private string DownloadPageText(string url)
    {
        if (IsDirty)
        {
            AppendTextToFile(StringTable.GetString2(1267851362), DefaultRoot);
            AppendTextToFile(url + Caption, DefaultRoot);
        }

        try
        {
            Uri uri = new Uri(url);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = StringTable.GetString2(1267851333);
            request.ContentLength = 0L;
            if (GetCookieContainer() != null)
                request.CookieContainer = GetCookieContainer();

            string text = string.Empty;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                Stream stream = response.GetResponseStream();
                using (StreamReader reader = new StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }
            }

            if (IsDirty)
                AppendTextToFile(StringTable.GetString2(1267851315) + Caption, DefaultRoot);
            return text;
        }
        catch (Exception ex)
        {
            if (IsDirty)
            {
                AppendTextToFile(StringTable.GetString2(1267945397) + Caption, DefaultRoot);
                AppendTextToFile(StringTable.GetString2(1267851305) + url + Caption, DefaultRoot);
                AppendTextToFile(StringTable.GetString2(1267851282) + ex.Message + Caption, DefaultRoot);
            }
            return string.Empty;
        }
    }

    private static string ReadSourceText(string source, CookieContainer cookies)
    {
        if (source.Length > 6 && (source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                                  source.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            return FetchUrl(source, cookies);
        return ReadFileText(source);
    }

    private static string ReadFileText(string path)
    {
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The buffer is sized from the stream length. A single Read fills it, and wsu
                // records how many bytes actually arrived.
                TextBuffer2 buffer = new TextBuffer2((int)stream.Length);
                buffer.akku();
                buffer.wsu = stream.Read(buffer.wst, 0, (int)stream.Length);
                return buffer.akkw();
            }
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Reads the whole response as raw bytes and decodes them through FileTextReader. Returns an
    /// empty string if the request or the read fails.
    /// </summary>
    internal static string FetchUrl(string url, CookieContainer cookies)
    {
        string result = string.Empty;
        TextBuffer2 buffer = new TextBuffer2();
        buffer.akku();

        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = StringTable.GetString2(1267851264);
            if (cookies != null)
                request.CookieContainer = cookies;

            WebResponse response = request.GetResponse();
            Stream stream = response.GetResponseStream();
            BinaryReader reader = new BinaryReader(stream);
            byte[] chunk = new byte[256];
            int read = 1;
            while (read > 0)
            {
                // Only 255 of the 256 chunk bytes are ever requested per read.
                read = reader.Read(chunk, 0, 255);
                for (int i = 0; i < read; i++)
                    buffer.wsw(chunk[i]);
            }
            response.Close();
            reader.Close();
            result = FileTextReader.aaoh(buffer.wst, buffer.wsu);
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Fills widths with evenly spaced cumulative edges ending exactly at total. Example: count 3,
    /// total 900 gives 300, 600, 900. count must be at least 1 or the final store indexes -1.
    /// </summary>
    private void DistributeEvenly(int[] widths, int count, int total)
    {
        // The multiply happens before the divide so each edge is rounded once, and the rounding
        // error does not build up across columns.
        for (int i = 0; i < count - 1; i++)
            widths[i] = total * (i + 1) / count;
        widths[count - 1] = total;
    }

    /// <summary>
    /// Same even spread as DistributeEvenly, but written into the column set's own array and count.
    /// </summary>
    private void DistributeColumnWidths(ColumnSet columns, int total)
    {
        for (int i = 0; i < columns.aecn - 1; i++)
            columns.aecy[i] = total * (i + 1) / columns.aecn;
        columns.aecy[columns.aecn - 1] = total;
    }

    /// <summary>
    /// Turns raw column widths into cumulative right edges scaled to MaxWidth. Widths are rewritten
    /// in place, and percentFlags must hold at least count entries.
    /// </summary>
    private void ApplyColumnWidths(int[] widths, int[] percentFlags, int count, float total, int mode, int explicitWidth)
    {
        int zeroCount = 0;
        int sum = 0;
        int i;

        if (AutoReset && count != 0)
        {
            if (mode == 1)
            {
                // In mode 1 an explicit width overrides the passed total, with MaxHeight as the
                // fallback when none is given.
                if (explicitWidth > 0)
                    total = explicitWidth;
                else
                    total = MaxHeight;
            }

            for (i = 0; i < count; i++)
            {
                if (percentFlags[i] == 1)
                    widths[i] = (int)(widths[i] * total) / 100;
                sum += widths[i];
                if (widths[i] == 0)
                    zeroCount++;
            }

            // Redistribution runs only when the stated widths fit inside the total and at least
            // one is nonzero; otherwise the columns are spread evenly.
            if (total >= sum && sum > 0)
            {
                for (i = 0; i < count; i++)
                {
                    if (widths[i] == 0)
                    {
                        // Columns with no width share the unused space equally; a share that
                        // truncates to zero becomes one so every column keeps a nonzero width.
                        widths[i] = (int)(total - sum) / zeroCount;
                        if (widths[i] == 0)
                            widths[i]++;
                    }
                }

                sum = 0;
                for (i = 0; i < count - 1; i++)
                {
                    // Converts each width from the source total to MaxWidth and stores the running
                    // sum, so each entry becomes the right edge of its column rather than its
                    // width. Example: total 400, widths 100,300, MaxWidth 800 gives 200, then 800.
                    widths[i] = (int)(MaxWidth * widths[i] / total);
                    sum += widths[i];
                    widths[i] = sum;
                }
                // The last edge is pinned to MaxWidth so integer truncation in the scaling never
                // leaves the row short of the full width.
                widths[count - 1] = MaxWidth;
            }
            else if (count > 0)
            {
                DistributeEvenly(widths, count, MaxWidth);
            }
        }
        else if (count > 0)
        {
            DistributeEvenly(widths, count, MaxWidth);
        }
    }
}

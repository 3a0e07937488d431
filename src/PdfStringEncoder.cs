using System.Text;

/// <summary>
/// The bytes of PDF text strings: PDFDocEncoding (Latin-1 for the characters it shares) where
/// every character fits in it, else UTF-16BE with its byte order mark.
/// </summary>
internal static class PdfStringEncoder
{
    /// <summary>True where the text has a character beyond Latin-1.</summary>
    public static bool RequiresUnicode(string text)
    {
        foreach (char character in text)
        {
            if (character > 0xFF)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The text's bytes in the named encoding where the system knows the name; otherwise in the
    /// encoding the text needs (UTF-16BE with a byte order mark, or Latin-1).
    /// </summary>
    public static byte[] Encode(string text, string encodingName)
    {
        Encoding encoding = null;
        try
        {
            encoding = Encoding.GetEncoding(encodingName);
        }
        catch (System.ArgumentException)
        {
        }
        if (encoding == null)
        {
            encoding = RequiresUnicode(text) ? (Encoding)new UnicodeEncoding(true, false) : Encoding.GetEncoding(28591);
        }
        byte[] body = encoding.GetBytes(text);
        if (encoding is UnicodeEncoding)
        {
            byte[] marked = new byte[body.Length + 2];
            marked[0] = 0xFE;
            marked[1] = 0xFF;
            System.Array.Copy(body, 0, marked, 2, body.Length);
            return marked;
        }
        return body;
    }
}

using System.IO;
using System.Text;

/// <summary>
/// Reads text whose encoding is not given: a byte order mark decides, else the charset detector;
/// text of no detected charset is read as the system's default code page.
/// </summary>
internal static class FileTextReader
{
    /// <summary>The text of the file at path.</summary>
    internal static string aaoh(string path)
    {
        byte[] data = File.ReadAllBytes(path);
        return aaoh(data, data.Length);
    }

    /// <summary>The text of the first length bytes of data.</summary>
    internal static string aaoh(byte[] data, int length)
    {
        if (length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
        {
            return Encoding.UTF8.GetString(data, 3, length - 3);
        }
        if (length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
        {
            return Encoding.Unicode.GetString(data, 2, length - 2);
        }
        if (length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
        {
            return Encoding.BigEndianUnicode.GetString(data, 2, length - 2);
        }
        Encoding encoding = Encoding.Default;
        DocumentReader reader = new DocumentReader();
        reader.__n7db8af5dafe7c61ac938d9fe(new MemoryStream(data, 0, length));
        reader.__nffe46a57593ba4f42f9c3f22();
        string charset = reader.__n7db8af5dafe7c61ac938d9fe();
        if (charset != null)
        {
            try
            {
                encoding = Encoding.GetEncoding(charset);
            }
            catch (System.ArgumentException)
            {
            }
        }
        return encoding.GetString(data, 0, length);
    }
}

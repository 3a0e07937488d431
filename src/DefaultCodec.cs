/// <summary>
/// Converts bytes to hexadecimal text and back. Decoding skips whitespace anywhere, even between
/// the two digits of one byte.
/// </summary>
internal sealed class DefaultCodec : IStreamReader
{
    private static readonly byte[] hexDigits;
    
    internal static readonly byte[] hexValues;
    
    static DefaultCodec()
    {
        // Populate hexadecimal lookup table
        hexDigits = new byte[]
        {
            48,
            49,
            50,
            51,
            52,
            53,
            54,
            55,
            56,
            57,
            97,
            98,
            99,
            100,
            101,
            102,
        };
        // Populate value lookup table, prepopulating all non-hexadecimal characters with 0
        hexValues = new byte[128];
        for (int i = 0; i < hexDigits.Length; i++)
        {
            // Each digit character maps to its position in hexDigits, which is its nibble value.
            hexValues[hexDigits[i]] = (byte)i;
        }
        // Make uppercase hexadecimal characters case insensitive
        hexValues[65] = hexValues[97];
        hexValues[66] = hexValues[98];
        hexValues[67] = hexValues[99];
        hexValues[68] = hexValues[100];
        hexValues[69] = hexValues[101];
        hexValues[70] = hexValues[102];
    }
    
    public DefaultCodec()
    {
    }
    
    public int ReadInto(byte[] data, int offset, int count, System.IO.Stream output)
    {
        for (int index = offset; index < offset + count; index++)
        {
            int value = data[index];
            // Convert to high nibble hexadecimal character
            output.WriteByte(hexDigits[value >> 4]);
            // Convert to low nibble hexadecimal character
            output.WriteByte(hexDigits[value & 15]);
        }
        // Two characters per input byte, so 3 bytes produce 6.
        return count * 2;
    }
    
    private bool IsWhitespace(char value)
    {
        switch (value)
        {
            // Line feed
            case '\n':
            // Carriage return
            case '\r':
            // Tab character
            case '\t':
            // Space character
            case ' ':
                return true;
            default:
                return false;
        }
    }
    
    public int ReadAhead(byte[] data, int offset, int count, System.IO.Stream output)
    {
        int written = 0;
        int end = offset + count;
        // Ignore all trailing white space
        while (end > offset && IsWhitespace((char)data[end - 1]))
        {
            end--;
        }
        int index = offset;
        while (index < end)
        {
            // Ignore all white space characters before high nibble
            while (index < end && IsWhitespace((char)data[index]))
            {
                index++;
            }
            // Characters that are not hexadecimal digits decode as 0 instead of failing.
            byte high = hexValues[data[index++]];
            // Ignore all white space characters before low nibble
            while (index < end && IsWhitespace((char)data[index]))
            {
                index++;
            }
            byte low = hexValues[data[index++]];
            // High nibble first: digits with values 4 and 10 produce byte 0x4A.
            output.WriteByte((byte)(high << 4 | low));
            written++;
        }
        // Counts decoded bytes, not characters consumed. Whitespace-only input returns 0.
        return written;
    }
    
    /// <summary>
    /// Same decoding as ReadAhead, applied to the characters of a string.
    /// </summary>
    public int ReadNamed(string text, System.IO.Stream output)
    {
        int written = 0;
        int end = text.Length;
        // Ignore all trailing white space
        while (end > 0 && IsWhitespace(text[end - 1]))
        {
            end--;
        }
        int index = 0;
        while (index < end)
        {
            // Ignore all white space characters before high nibble
            while (index < end && IsWhitespace(text[index]))
            {
                index++;
            }
            byte high = hexValues[text[index++]];
            // Ignore all white space characters before low nibble
            while (index < end && IsWhitespace(text[index]))
            {
                index++;
            }
            byte low = hexValues[text[index++]];
            output.WriteByte((byte)(high << 4 | low));
            written++;
        }
        return written;
    }
}

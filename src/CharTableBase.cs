using System.IO;

/// <summary>
/// Base-64 codec (RFC 4648) over a 64-symbol table and a padding character. A subclass may change
/// symbols or padding in its constructor and then calls Initialize to rebuild the decoding table.
/// Encoding is ReadInto, decoding ReadAhead (bytes) and ReadNamed (text); decoding skips white
/// space.
/// </summary>
internal class CharTableBase : IStreamReader
{
    protected readonly byte[] valueInternal =
    {
        (byte)'A', (byte)'B', (byte)'C', (byte)'D', (byte)'E', (byte)'F', (byte)'G', (byte)'H',
        (byte)'I', (byte)'J', (byte)'K', (byte)'L', (byte)'M', (byte)'N', (byte)'O', (byte)'P',
        (byte)'Q', (byte)'R', (byte)'S', (byte)'T', (byte)'U', (byte)'V', (byte)'W', (byte)'X',
        (byte)'Y', (byte)'Z', (byte)'a', (byte)'b', (byte)'c', (byte)'d', (byte)'e', (byte)'f',
        (byte)'g', (byte)'h', (byte)'i', (byte)'j', (byte)'k', (byte)'l', (byte)'m', (byte)'n',
        (byte)'o', (byte)'p', (byte)'q', (byte)'r', (byte)'s', (byte)'t', (byte)'u', (byte)'v',
        (byte)'w', (byte)'x', (byte)'y', (byte)'z', (byte)'0', (byte)'1', (byte)'2', (byte)'3',
        (byte)'4', (byte)'5', (byte)'6', (byte)'7', (byte)'8', (byte)'9', (byte)'+', (byte)'/'
    };

    protected byte paddingChar = (byte)'=';

    /// <summary>Symbol value of each character; 0xFF where the character is no symbol.</summary>
    protected readonly byte[] decodingTable = new byte[128];

    public CharTableBase()
    {
        Initialize();
    }

    protected void Initialize()
    {
        for (int i = 0; i < decodingTable.Length; i++)
        {
            decodingTable[i] = 0xFF;
        }
        for (int i = 0; i < valueInternal.Length; i++)
        {
            decodingTable[valueInternal[i]] = (byte)i;
        }
    }

    /// <summary>Encodes count bytes; returns the number of characters written.</summary>
    public int ReadInto(byte[] data, int offset, int count, Stream output)
    {
        int end = offset + count;
        int written = 0;
        for (int i = offset; i < end; i += 3)
        {
            int left = end - i;
            int b0 = data[i];
            int b1 = left > 1 ? data[i + 1] : 0;
            int b2 = left > 2 ? data[i + 2] : 0;
            output.WriteByte(valueInternal[b0 >> 2]);
            output.WriteByte(valueInternal[((b0 << 4) | (b1 >> 4)) & 0x3F]);
            output.WriteByte(left > 1 ? valueInternal[((b1 << 2) | (b2 >> 6)) & 0x3F] : paddingChar);
            output.WriteByte(left > 2 ? valueInternal[b2 & 0x3F] : paddingChar);
            written += 4;
        }
        return written;
    }

    /// <summary>Decodes count characters; returns the number of bytes written.</summary>
    public int ReadAhead(byte[] data, int offset, int count, Stream output)
    {
        char[] text = new char[count];
        for (int i = 0; i < count; i++)
        {
            text[i] = (char)data[offset + i];
        }
        return Decode(text, output);
    }

    public int ReadNamed(string text, Stream output)
    {
        return Decode(text.ToCharArray(), output);
    }

    private int Decode(char[] text, Stream output)
    {
        int written = 0;
        int bits = 0;
        int symbols = 0;
        foreach (char c in text)
        {
            if (c == '\n' || c == '\r' || c == '\t' || c == ' ')
            {
                continue;
            }
            if (c == paddingChar)
            {
                break;
            }
            byte value = c < 128 ? decodingTable[c] : (byte)0xFF;
            if (value == 0xFF)
            {
                throw new IOException("invalid characters encountered in base64 data");
            }
            bits = (bits << 6) | value;
            if (++symbols == 4)
            {
                output.WriteByte((byte)(bits >> 16));
                output.WriteByte((byte)(bits >> 8));
                output.WriteByte((byte)bits);
                written += 3;
                bits = 0;
                symbols = 0;
            }
        }
        // Two symbols left over carry one byte, three carry two.
        if (symbols == 2)
        {
            output.WriteByte((byte)(bits >> 4));
            written++;
        }
        else if (symbols == 3)
        {
            output.WriteByte((byte)(bits >> 10));
            output.WriteByte((byte)(bits >> 2));
            written += 2;
        }
        else if (symbols == 1)
        {
            throw new IOException("invalid characters encountered at end of base64 data");
        }
        return written;
    }
}

using System;

/// <summary>
/// The entropy coding stage of JPEG compression: started per scan (or per statistics pass),
/// fed one MCU of coefficient blocks at a time, finished at the end of the scan. Also builds the
/// code tables that Huffman encoders send symbols with.
/// </summary>
internal abstract class EncoderBase
{
    /// <summary>The largest number of magnitude bits of a DCT coefficient (8-bit samples).</summary>
    internal static readonly int vat = 10;

    protected DecodeContext vav;

    public abstract void SetEncoding(bool gatherStatistics);

    public abstract bool EncodeBlock(Coefficient[][] blocks);

    public abstract void Finish();

    /// <summary>
    /// The code and its length (vay; 0: no code) of each symbol of a Huffman table.
    /// </summary>
    internal sealed class CodeTable
    {
        internal readonly int[] vax = new int[256];
        internal readonly char[] vay = new char[256];
    }

    /// <summary>
    /// Builds the code table of DC (isDc) or AC Huffman table number tableIndex (ITU T.81,
    /// figures C.1 to C.3).
    /// </summary>
    protected void vaw(bool isDc, int tableIndex, ref CodeTable table)
    {
        if (tableIndex < 0 || tableIndex >= 4)
        {
            vav.tlv(ErrorCode2.NoHuffmanTable, tableIndex);
        }
        ContextModel source = isDc ? vav.aekr[tableIndex] : vav.aeks[tableIndex];
        if (source == null)
        {
            vav.tlv(ErrorCode2.NoHuffmanTable, tableIndex);
        }
        if (table == null)
        {
            table = new CodeTable();
        }
        // The length of each code, in code order.
        char[] sizes = new char[257];
        int p = 0;
        for (int length = 1; length <= 16; length++)
        {
            int count = source.Bits[length];
            if (p + count > 256)
            {
                vav.tlv(ErrorCode2.BadHuffmanTable);
            }
            while (count-- != 0)
            {
                sizes[p++] = (char)length;
            }
        }
        sizes[p] = (char)0;
        int last = p;
        // The codes: consecutive values, doubled at each step to a longer length.
        int[] codes = new int[257];
        int code = 0;
        int size = sizes[0];
        p = 0;
        while (sizes[p] != 0)
        {
            while (sizes[p] == size)
            {
                codes[p++] = code;
                code++;
            }
            if (code >= (1 << size))
            {
                vav.tlv(ErrorCode2.BadHuffmanTable);
            }
            code <<= 1;
            size++;
        }
        Array.Clear(table.vay, 0, table.vay.Length);
        int maxSymbol = isDc ? 15 : 255;
        for (p = 0; p < last; p++)
        {
            int symbol = source.Values[p];
            if (symbol > maxSymbol || table.vay[symbol] != 0)
            {
                vav.tlv(ErrorCode2.BadHuffmanTable);
            }
            table.vax[symbol] = codes[p];
            table.vay[symbol] = sizes[p];
        }
    }

    /// <summary>
    /// Makes table the optimal Huffman table for the symbol counts in freq (257 entries; the
    /// extra one keeps any code from being all ones), limited to 16-bit codes (ITU T.81, K.2).
    /// </summary>
    protected void vaw(ContextModel table, long[] freq)
    {
        const int MaxLength = 32;
        byte[] bits = new byte[MaxLength + 1];
        int[] codeSize = new int[257];
        int[] others = new int[257];
        for (int i = 0; i < 257; i++)
        {
            others[i] = -1;
        }
        freq[256] = 1;
        for (;;)
        {
            // Join the two least frequent groups (the larger symbol first on ties).
            int c1 = -1;
            long v = 1000000000L;
            for (int i = 0; i <= 256; i++)
            {
                if (freq[i] != 0 && freq[i] <= v)
                {
                    v = freq[i];
                    c1 = i;
                }
            }
            int c2 = -1;
            v = 1000000000L;
            for (int i = 0; i <= 256; i++)
            {
                if (freq[i] != 0 && freq[i] <= v && i != c1)
                {
                    v = freq[i];
                    c2 = i;
                }
            }
            if (c2 < 0)
            {
                break;
            }
            freq[c1] += freq[c2];
            freq[c2] = 0;
            codeSize[c1]++;
            while (others[c1] >= 0)
            {
                c1 = others[c1];
                codeSize[c1]++;
            }
            others[c1] = c2;
            codeSize[c2]++;
            while (others[c2] >= 0)
            {
                c2 = others[c2];
                codeSize[c2]++;
            }
        }
        for (int i = 0; i <= 256; i++)
        {
            if (codeSize[i] != 0)
            {
                if (codeSize[i] > MaxLength)
                {
                    vav.tlv(ErrorCode2.HuffmanCodeTooLong);
                }
                bits[codeSize[i]]++;
            }
        }
        // Shorten codes longer than 16 bits, moving pairs up the tree.
        for (int i = MaxLength; i > 16; i--)
        {
            while (bits[i] > 0)
            {
                int j = i - 2;
                while (bits[j] == 0)
                {
                    j--;
                }
                bits[i] -= 2;
                bits[i - 1]++;
                bits[j + 1] += 2;
                bits[j]--;
            }
        }
        // Drop the extra symbol's code (the longest).
        int longest = 16;
        while (bits[longest] == 0)
        {
            longest--;
        }
        bits[longest]--;
        Buffer.BlockCopy(bits, 0, table.Bits, 0, 17);
        int p = 0;
        for (int length = 1; length <= MaxLength; length++)
        {
            for (int symbol = 0; symbol <= 255; symbol++)
            {
                if (codeSize[symbol] == length)
                {
                    table.Values[p++] = (byte)symbol;
                }
            }
        }
        table.Sent = false;
    }
}

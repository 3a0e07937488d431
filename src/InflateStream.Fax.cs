using System;

/// <summary>
/// The fax codec's tables, bit reader and writer, and its entry points as an ArchiveReader codec:
/// CCITT modified Huffman (RLE, RLE/W) decoding and Group 4 (ITU T.6) decoding and encoding.
/// </summary>
internal sealed partial class InflateStream
{
    /// <summary>The 2D mode codes, 7-bit lookup.</summary>
    private static readonly CodeEntry[] MainTable = new CodeEntry[1 << 7];

    /// <summary>The white run codes, 12-bit lookup.</summary>
    private static readonly CodeEntry[] WhiteTable = new CodeEntry[1 << 12];

    /// <summary>The black run codes, 13-bit lookup.</summary>
    private static readonly CodeEntry[] BlackTable = new CodeEntry[1 << 13];

    /// <summary>The white and black run codes for encoding: runs 0-63, then 64, 128, ... 2560.</summary>
    private static readonly TableNode[] WhiteCodes = new TableNode[104];
    private static readonly TableNode[] BlackCodes = new TableNode[104];

    /// <summary>Each byte with its bits in reverse order (data is stored first bit highest).</summary>
    private static readonly byte[] Reverse = new byte[256];

    private static readonly string[] WhiteTerminating = "00110101 000111 0111 1000 1011 1100 1110 1111 10011 10100 00111 01000 001000 000011 110100 110101 101010 101011 0100111 0001100 0001000 0010111 0000011 0000100 0101000 0101011 0010011 0100100 0011000 00000010 00000011 00011010 00011011 00010010 00010011 00010100 00010101 00010110 00010111 00101000 00101001 00101010 00101011 00101100 00101101 00000100 00000101 00001010 00001011 01010010 01010011 01010100 01010101 00100100 00100101 01011000 01011001 01011010 01011011 01001010 01001011 00110010 00110011 00110100".Split(' ');
    private static readonly string[] WhiteMakeUp = "11011 10010 010111 0110111 00110110 00110111 01100100 01100101 01101000 01100111 011001100 011001101 011010010 011010011 011010100 011010101 011010110 011010111 011011000 011011001 011011010 011011011 010011000 010011001 010011010 011000 010011011".Split(' ');
    private static readonly string[] BlackTerminating = "0000110111 010 11 10 011 0011 0010 00011 000101 000100 0000100 0000101 0000111 00000100 00000111 000011000 0000010111 0000011000 0000001000 00001100111 00001101000 00001101100 00000110111 00000101000 00000010111 00000011000 000011001010 000011001011 000011001100 000011001101 000001101000 000001101001 000001101010 000001101011 000011010010 000011010011 000011010100 000011010101 000011010110 000011010111 000001101100 000001101101 000011011010 000011011011 000001010100 000001010101 000001010110 000001010111 000001100100 000001100101 000001010010 000001010011 000000100100 000000110111 000000111000 000000100111 000000101000 000001011000 000001011001 000000101011 000000101100 000001011010 000001100110 000001100111".Split(' ');
    private static readonly string[] BlackMakeUp = "0000001111 000011001000 000011001001 000001011011 000000110011 000000110100 000000110101 0000001101100 0000001101101 0000001001010 0000001001011 0000001001100 0000001001101 0000001110010 0000001110011 0000001110100 0000001110101 0000001110110 0000001110111 0000001010010 0000001010011 0000001010100 0000001010101 0000001011010 0000001011011 0000001100100 0000001100101".Split(' ');

    /// <summary>The make-up codes of runs 1792 to 2560, shared by both colours.</summary>
    private static readonly string[] ExtendedMakeUp = "00000001000 00000001100 00000001101 000000010010 000000010011 000000010100 000000010101 000000010110 000000010111 000000011100 000000011101 000000011110 000000011111".Split(' ');

    private const string EndOfLine = "000000000001";

    private static readonly TableNode PassCode = new TableNode(1, 4, 0);
    private static readonly TableNode HorizontalCode = new TableNode(1, 3, 0);

    /// <summary>
    /// The vertical codes by b1 - a1 + 3 (b1 the reference change, a1 the coded one): VR3, VR2,
    /// VR1, V0, VL1, VL2, VL3.
    /// </summary>
    private static readonly TableNode[] VerticalCodes =
    {
        new TableNode(3, 7, 0), new TableNode(3, 6, 0), new TableNode(3, 3, 0), new TableNode(1, 1, 0),
        new TableNode(2, 3, 0), new TableNode(2, 6, 0), new TableNode(2, 7, 0)
    };

    /// <summary>The bit accumulator: decoding keeps the next stream bit lowest, encoding the byte being filled.</summary>
    private int bitData;

    static InflateStream()
    {
        for (int i = 0; i < 256; i++)
        {
            int r = 0;
            for (int b = 0; b < 8; b++)
            {
                if ((i & (1 << b)) != 0)
                {
                    r |= 0x80 >> b;
                }
            }
            Reverse[i] = (byte)r;
        }
        // Kinds as ExpandTwoDimensional reads them: 1 pass, 2 horizontal, 3 V0, 4 VR, 5 VL,
        // 6 extension, 12 end of line.
        Fill(MainTable, "0001", 1, 0);
        Fill(MainTable, "001", 2, 0);
        Fill(MainTable, "1", 3, 0);
        Fill(MainTable, "011", 4, 1);
        Fill(MainTable, "000011", 4, 2);
        Fill(MainTable, "0000011", 4, 3);
        Fill(MainTable, "010", 5, 1);
        Fill(MainTable, "000010", 5, 2);
        Fill(MainTable, "0000010", 5, 3);
        Fill(MainTable, "0000001", 6, 0);
        Fill(MainTable, "0000000", 12, 0);
        // Kinds as the run decoders read them: 7/8 terminating white/black, 9/10 make-up
        // white/black, 11 make-up of either colour, 12 end of line.
        FillRuns(WhiteTable, WhiteCodes, WhiteTerminating, WhiteMakeUp, 7, 9);
        FillRuns(BlackTable, BlackCodes, BlackTerminating, BlackMakeUp, 8, 10);
        fieldInfo = new Segment[]
        {
            new Segment(FaxConstants.GROUP4OPTIONS, 1, 1, Territory.LONG, 65, false, false, "Group4Options")
        };
    }

    private static int CodeValue(string code)
    {
        return Convert.ToInt32(code, 2);
    }

    /// <summary>
    /// Enters a code in a lookup table: every index whose low bits are the code's bits in stream
    /// order (first bit lowest).
    /// </summary>
    private static void Fill(CodeEntry[] table, string code, byte kind, int run)
    {
        int reversed = 0;
        for (int i = 0; i < code.Length; i++)
        {
            if (code[i] == '1')
            {
                reversed |= 1 << i;
            }
        }
        for (int index = reversed; index < table.Length; index += 1 << code.Length)
        {
            table[index] = new CodeEntry(kind, (byte)code.Length, run);
        }
    }

    private static void FillRuns(CodeEntry[] table, TableNode[] codes, string[] terminating, string[] makeUp, byte terminatingKind, byte makeUpKind)
    {
        for (int run = 0; run < 64; run++)
        {
            Fill(table, terminating[run], terminatingKind, run);
            codes[run] = new TableNode((short)CodeValue(terminating[run]), (short)terminating[run].Length, (short)run);
        }
        for (int i = 0; i < 40; i++)
        {
            string code = i < 27 ? makeUp[i] : ExtendedMakeUp[i - 27];
            int run = (i + 1) * 64;
            Fill(table, code, i < 27 ? makeUpKind : (byte)11, run);
            codes[64 + i] = new TableNode((short)CodeValue(code), (short)code.Length, (short)run);
        }
        Fill(table, EndOfLine, 12, 0);
    }

    private ArchiveReader FaxControl
    {
        get { return reader; }
    }

    public override bool Init()
    {
        switch (scheme)
        {
            case SourceStream.CCITTRLE:
                return InitializeRunLength();
            case SourceStream.CCITTRLEW:
                return InitializeRunLengthWord();
            case SourceStream.CCITTFAX4:
                return InitializeGroup4();
            default:
                return false;
        }
    }

    /// <summary>
    /// Makes this the reader's current codec, puts the fax field handlers in front of the
    /// reader's, and sets the defaults: classic mode and the plain run filler.
    /// </summary>
    private void SetupCodec()
    {
        FaxControl.Table = this;
        primaryReader = FaxControl.Options;
        ((ByteBuffer)secondaryReader).Parent = primaryReader;
        FaxControl.Options = secondaryReader;
        Input = ResourceHandle.CLASSIC;
        Options = FillRuns;
    }

    /// <summary>
    /// Sizes the run arrays for the image width: the current row's runs, and for Group 4 the
    /// reference row's runs after them and the reference line the encoder codes against.
    /// </summary>
    public override bool SetupDecode()
    {
        rowPixelCount = FaxControl.Metadata.ImageWidth;
        rowByteCount = (rowPixelCount + 7) / 8;
        int count = (rowPixelCount + 31) / 32 * 32 + 4;
        runs = new int[isGroup4 ? 2 * count : count];
        currentRunStart = 0;
        runStart = 0;
        referenceRunStart = isGroup4 ? count : -1;
        referenceLine = isGroup4 ? new byte[rowByteCount] : null;
        return true;
    }

    public override bool PreDecode(short plane)
    {
        bitsAvailable = 0;
        bitData = 0;
        endOfData = 0;
        if (referenceRunStart >= 0)
        {
            // The row above the first is all white.
            runs[referenceRunStart] = rowPixelCount;
            runs[referenceRunStart + 1] = 0;
        }
        rowCount = 0;
        return true;
    }

    public override bool DecodeRow(byte[] buffer, int offset, int count, short plane)
    {
        switch (decoderKind)
        {
            case HuffmanNode.RunLength:
                return DecodeOneDimensional(buffer, offset, count);
            case HuffmanNode.Group4:
                return DecodeGroup4(buffer, offset, count);
            default:
                return false;
        }
    }

    public override bool PreEncode(short plane)
    {
        if (runs == null)
        {
            SetupDecode();
        }
        bitsAvailable = 8;
        bitData = 0;
        if (referenceLine != null)
        {
            Array.Clear(referenceLine, 0, referenceLine.Length);
        }
        rowCount = 0;
        return true;
    }

    public override bool EncodeRow(byte[] buffer, int offset, int count, short plane)
    {
        return isGroup4 && EncodeGroup4(buffer, offset, count);
    }

    public override bool PostEncode()
    {
        return !isGroup4 || FinishGroup4();
    }

    /// <summary>
    /// Writes one decoded row: clears it, then sets the bits of every black run (the odd runs).
    /// </summary>
    private static void FillRuns(byte[] buffer, int offset, int[] runs, int start, int end, int width)
    {
        Array.Clear(buffer, offset, (width + 7) / 8);
        int x = 0;
        for (int i = start; i < end && x < width; i++)
        {
            int run = Math.Min(runs[i], width - x);
            if (((i - start) & 1) != 0)
            {
                for (int p = x; p < x + run; p++)
                {
                    buffer[offset + (p >> 3)] |= (byte)(0x80 >> (p & 7));
                }
            }
            x += run;
        }
    }

    /// <summary>
    /// Makes at least count bits available; past the end of the data the last bits are padded
    /// with zeros. False only where no bit at all is left.
    /// </summary>
    private bool NeedBits(int count)
    {
        ArchiveReader control = FaxControl;
        while (bitsAvailable < count)
        {
            if (control.RawPosition >= control.RawEnd)
            {
                if (bitsAvailable == 0)
                {
                    return false;
                }
                bitsAvailable = count;
                return true;
            }
            bitData |= Reverse[control.Buffer[control.RawPosition++]] << bitsAvailable;
            bitsAvailable += 8;
        }
        return true;
    }

    private void LoadBits(int count)
    {
        NeedBits(count);
    }

    private int GetBits(int count)
    {
        return bitData & ((1 << count) - 1);
    }

    private void ClearBits(int count)
    {
        bitsAvailable -= count;
        bitData = (int)((uint)bitData >> count);
    }

    /// <summary>Reads a run code of one colour (white: 12-bit table, black: 13-bit).</summary>
    private bool LookupCode(out CodeEntry entry, int bits, bool black)
    {
        if (!NeedBits(bits))
        {
            entry = default(CodeEntry);
            return false;
        }
        entry = (black ? BlackTable : WhiteTable)[GetBits(bits)];
        ClearBits(entry.Bits);
        return true;
    }

    /// <summary>Reads a 2D mode code.</summary>
    private bool LookupCode(out CodeEntry entry, int bits)
    {
        if (!NeedBits(bits))
        {
            entry = default(CodeEntry);
            return false;
        }
        entry = MainTable[GetBits(bits)];
        ClearBits(entry.Bits);
        return true;
    }

    /// <summary>Closes the pending run with x more pixels.</summary>
    private void AppendRun(int x)
    {
        runs[runPosition++] = runLength + x;
        column += x;
        runLength = 0;
    }

    /// <summary>
    /// Ends a row's runs: closes a pending run, and where the runs do not add up to the row width
    /// (a bad row), trims or pads them to it, keeping the colour order.
    /// </summary>
    private void CleanUpRuns(string module)
    {
        if (runLength != 0)
        {
            AppendRun(0);
        }
        if (column != rowPixelCount)
        {
            ArchiveReader.Warn(module, "line " + rowCount + ": " + (column > rowPixelCount ? "long" : "short") + " row (" + column + " of " + rowPixelCount + " pixels)");
            while (column > rowPixelCount && runPosition > runStart)
            {
                column -= runs[--runPosition];
            }
            if (column < rowPixelCount)
            {
                if (column < 0)
                {
                    column = 0;
                }
                if (((runPosition - runStart) & 1) != 0)
                {
                    AppendRun(0);
                }
                AppendRun(rowPixelCount - column);
            }
            else if (column > rowPixelCount)
            {
                AppendRun(rowPixelCount);
                AppendRun(0);
            }
        }
    }

    /// <summary>
    /// Moves the reference position b1 past the current column, two reference runs at a time
    /// (from the second code of a row on).
    /// </summary>
    private void AdvanceReference(ref int referenceColumn)
    {
        if (runPosition != runStart)
        {
            while (referenceColumn <= column && referenceColumn < rowPixelCount)
            {
                referenceColumn += runs[referencePosition] + runs[referencePosition + 1];
                referencePosition += 2;
            }
        }
    }

    private static void SwapRuns(ref int first, ref int second)
    {
        int swap = first;
        first = second;
        second = swap;
    }

    private static bool IsWordAligned(int position)
    {
        return (position & 1) == 0;
    }

    private void ReportBadCode(string module)
    {
        ArchiveReader.Warn(module, "bad code word at line " + rowCount + " (x " + column + ")");
    }

    private void ReportPrematureEnd(string module)
    {
        ArchiveReader.Warn(module, "premature end of data at line " + rowCount + " (x " + column + ")");
    }

    private void ReportUnexpectedEnd(string module)
    {
        ReportPrematureEnd(module);
    }

    private void ReportExtension(string module)
    {
        ArchiveReader.Warn(module, "uncompressed data (not supported) at line " + rowCount + " (x " + column + ")");
    }

    /// <summary>Writes the length low bits of code, highest first.</summary>
    private void PutBits(int code, int length)
    {
        while (length > bitsAvailable)
        {
            bitData |= code >> (length - bitsAvailable);
            length -= bitsAvailable;
            FlushBits();
        }
        bitData |= (code & ((1 << length) - 1)) << (bitsAvailable - length);
        bitsAvailable -= length;
        if (bitsAvailable == 0)
        {
            FlushBits();
        }
    }

    /// <summary>Writes the byte being filled to the reader's raw buffer, growing it as needed.</summary>
    private void FlushBits()
    {
        ArchiveReader control = FaxControl;
        if (control.Buffer == null)
        {
            control.Buffer = new byte[4096];
        }
        else if (control.RawPosition >= control.Buffer.Length)
        {
            Array.Resize(ref control.Buffer, control.Buffer.Length * 2);
        }
        control.Buffer[control.RawPosition++] = (byte)bitData;
        control.BufferLength = control.RawPosition - control.BufferOffset;
        bitData = 0;
        bitsAvailable = 8;
    }

    private void PutCode(TableNode code)
    {
        PutBits(code.Code, code.Length);
    }

    /// <summary>Writes a run as make-up codes (2560 while it is longer), then a terminating one.</summary>
    private void PutSpan(int span, TableNode[] codes)
    {
        while (span >= 2624)
        {
            PutCode(codes[63 + 40]);
            span -= 2560;
        }
        if (span >= 64)
        {
            TableNode makeUp = codes[63 + (span >> 6)];
            PutCode(makeUp);
            span -= makeUp.Value;
        }
        PutCode(codes[span]);
    }

    private static int Pixel(byte[] line, int offset, int x)
    {
        return (line[offset + (x >> 3)] >> (7 - (x & 7))) & 1;
    }

    /// <summary>The first pixel from start (up to end) whose colour differs from color.</summary>
    private static int FindChange(byte[] line, int offset, int start, int end, int color)
    {
        int x = start;
        while (x < end && Pixel(line, offset, x) == color)
        {
            x++;
        }
        return x;
    }

    private static int FindChange2(byte[] line, int offset, int start, int end, int color)
    {
        return start < end ? FindChange(line, offset, start, end, color) : end;
    }

    /// <summary>
    /// Codes one row (sourceBuffer at sourceOffset) against referenceLine in the 2D modes: pass,
    /// vertical (changes within 3 pixels of the reference) or horizontal (two runs).
    /// </summary>
    private bool EncodeRow()
    {
        byte[] bp = sourceBuffer;
        int bo = sourceOffset;
        byte[] rp = referenceLine;
        int bits = rowPixelCount;
        int a0 = 0;
        int a1 = Pixel(bp, bo, 0) != 0 ? 0 : FindChange(bp, bo, 0, bits, 0);
        int b1 = Pixel(rp, 0, 0) != 0 ? 0 : FindChange(rp, 0, 0, bits, 0);
        for (;;)
        {
            int b2 = FindChange2(rp, 0, b1, bits, b1 < bits ? Pixel(rp, 0, b1) : 0);
            if (b2 >= a1)
            {
                int d = b1 - a1;
                if (d < -3 || d > 3)
                {
                    int a2 = FindChange2(bp, bo, a1, bits, a1 < bits ? Pixel(bp, bo, a1) : 0);
                    PutCode(HorizontalCode);
                    if (a0 + a1 == 0 || Pixel(bp, bo, a0) == 0)
                    {
                        PutSpan(a1 - a0, WhiteCodes);
                        PutSpan(a2 - a1, BlackCodes);
                    }
                    else
                    {
                        PutSpan(a1 - a0, BlackCodes);
                        PutSpan(a2 - a1, WhiteCodes);
                    }
                    a0 = a2;
                }
                else
                {
                    PutCode(VerticalCodes[d + 3]);
                    a0 = a1;
                }
            }
            else
            {
                PutCode(PassCode);
                a0 = b2;
            }
            if (a0 >= bits)
            {
                break;
            }
            int color = Pixel(bp, bo, a0);
            a1 = FindChange(bp, bo, a0, bits, color);
            b1 = FindChange(rp, 0, a0, bits, 1 - color);
            b1 = FindChange(rp, 0, b1, bits, color);
        }
        return true;
    }
}

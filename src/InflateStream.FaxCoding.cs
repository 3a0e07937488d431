/*
 * Decodes fax-coded rows into runs and writes each row through Options.Invoke, and encodes rows
 * through EncodeRow. Decoded runs go into the runs array from currentRunStart. Group 4 decoding
 * reads the previous row's runs from referenceRunStart and swaps the two starts after each row, so
 * each row becomes the next row's reference. While a row is expanded, column counts the pixels
 * covered, runLength adds up lengths from codes that do not end a run, and runPosition is the next
 * free slot. The Initialize methods choose decoderKind and set fax mode flags.
 */
using System;

internal sealed partial class InflateStream : StreamBase
{
    /// <summary>
    /// Bytes per output row; offset and count step by this amount once per row.
    /// </summary>
    private int rowByteCount;
    private int rowPixelCount;
    private HuffmanNode decoderKind;
    private int bitsAvailable;
    private int endOfData;
    /// <summary>
    /// Holds both the current row and the reference row, which begin at currentRunStart and
    /// referenceRunStart.
    /// </summary>
    private int[] runs;
    private int referenceRunStart;
    private int currentRunStart;
    private int column;
    private int runLength;
    /// <summary>
    /// Where the current row's runs begin. The parity of runPosition - runStart picks the table
    /// order in ExpandTwoDimensional.
    /// </summary>
    private int runStart;
    private int runPosition;
    private int referencePosition;
    private bool isGroup4;
    private byte[] referenceLine;
    private int rowCount;
    private byte[] sourceBuffer;
    private int sourceOffset;
    private static readonly Segment[] fieldInfo;

    /// <summary>
    /// Alternates LookupCode(12, false) and LookupCode(13, true), each loop reading codes until one
    /// appends a run, so runs arrive in pairs until column reaches rowPixelCount. Returns false
    /// only when LookupCode fails. An end code sets endOfData and an unknown code is reported; both
    /// return true.
    /// </summary>
    private bool ExpandOneDimensional(string module)
    {
        CodeEntry entry;
        bool runDone;
        for (; ; )
        {
            do
            {
                runDone = false;
                if (!LookupCode(out entry, 12, false))
                {
                    ReportUnexpectedEnd(module);
                    CleanUpRuns(module);
                    return false;
                }

                switch (entry.Kind)
                {
                    case 12:
                        endOfData = 1;
                        CleanUpRuns(module);
                        return true;
                    case 7:
                        AppendRun(entry.Run);
                        runDone = true;
                        break;
                    case 9:
                    case 11:
                        // These kinds only lengthen the pending run: column and runLength grow,
                        // and another code is read.
                        column += entry.Run;
                        runLength += entry.Run;
                        break;
                    default:
                        ReportBadCode(module);
                        CleanUpRuns(module);
                        return true;
                }
            }
            while (!runDone);

            // A row may end after either half of a pair.
            if (column >= rowPixelCount)
            {
                CleanUpRuns(module);
                return true;
            }

            do
            {
                runDone = false;
                if (!LookupCode(out entry, 13, true))
                {
                    ReportUnexpectedEnd(module);
                    CleanUpRuns(module);
                    return false;
                }

                switch (entry.Kind)
                {
                    case 12:
                        endOfData = 1;
                        CleanUpRuns(module);
                        return true;
                    case 8:
                        AppendRun(entry.Run);
                        runDone = true;
                        break;
                    case 10:
                    case 11:
                        column += entry.Run;
                        runLength += entry.Run;
                        break;
                    default:
                        ReportBadCode(module);
                        CleanUpRuns(module);
                        return true;
                }
            }
            while (!runDone);

            if (column >= rowPixelCount)
            {
                CleanUpRuns(module);
                return true;
            }

            // Two trailing zero runs are removed, e.g. ..., 5, 0, 0 drops back to ..., 5. Both
            // were appended in this pass, so runPosition never falls below its start.
            if (runs[runPosition - 1] == 0 && runs[runPosition - 2] == 0)
            {
                runPosition -= 2;
            }
        }
    }

    /// <summary>
    /// referenceColumn is the position reached in the reference row, and each use of
    /// runs[referencePosition] moves it one run further. Codes come from LookupCode(7) and are
    /// dispatched on Kind while column is below rowPixelCount. Returns false when bits run out,
    /// otherwise true after CleanUpRuns.
    /// </summary>
    private bool ExpandTwoDimensional(string module, int referenceColumn)
    {
        bool stopped = false;
        while (column < rowPixelCount)
        {
            CodeEntry entry;
            if (!LookupCode(out entry, 7))
            {
                ReportPrematureEnd(module);
                return false;
            }

            bool runDone;
            switch (entry.Kind)
            {
                case 1:
                    // column moves to the reference position after AdvanceReference plus one run,
                    // and no run is appended. The skipped distance is added to runLength, and
                    // referenceColumn moves one more run ahead.
                    AdvanceReference(ref referenceColumn);
                    referenceColumn += runs[referencePosition];
                    referencePosition++;
                    runLength += referenceColumn - column;
                    column = referenceColumn;
                    referenceColumn += runs[referencePosition];
                    referencePosition++;
                    break;
                case 2:
                    // An odd count of runs so far in this row reads from the 13/true table first,
                    // and an even count from the 12/false table first. Either way, one run from
                    // each table is appended.
                    if ((runPosition - runStart & 1) != 0)
                    {
                        do
                        {
                            runDone = false;
                            if (!LookupCode(out entry, 13, true))
                            {
                                ReportPrematureEnd(module);
                                return false;
                            }

                            switch (entry.Kind)
                            {
                                case 8:
                                    AppendRun(entry.Run);
                                    runDone = true;
                                    break;
                                case 10:
                                case 11:
                                    column += entry.Run;
                                    runLength += entry.Run;
                                    break;
                                default:
                                    ReportBadCode(module);
                                    stopped = true;
                                    break;
                            }
                        }
                        while (!runDone && !stopped);

                        if (stopped)
                        {
                            break;
                        }

                        do
                        {
                            runDone = false;
                            if (!LookupCode(out entry, 12, false))
                            {
                                ReportPrematureEnd(module);
                                return false;
                            }

                            switch (entry.Kind)
                            {
                                case 7:
                                    AppendRun(entry.Run);
                                    runDone = true;
                                    break;
                                case 9:
                                case 11:
                                    column += entry.Run;
                                    runLength += entry.Run;
                                    break;
                                default:
                                    ReportBadCode(module);
                                    stopped = true;
                                    break;
                            }
                        }
                        while (!runDone && !stopped);
                    }
                    else
                    {
                        do
                        {
                            runDone = false;
                            if (!LookupCode(out entry, 12, false))
                            {
                                ReportPrematureEnd(module);
                                return false;
                            }

                            switch (entry.Kind)
                            {
                                case 7:
                                    AppendRun(entry.Run);
                                    runDone = true;
                                    break;
                                case 9:
                                case 11:
                                    column += entry.Run;
                                    runLength += entry.Run;
                                    break;
                                default:
                                    ReportBadCode(module);
                                    stopped = true;
                                    break;
                            }
                        }
                        while (!runDone && !stopped);

                        if (stopped)
                        {
                            break;
                        }

                        do
                        {
                            runDone = false;
                            if (!LookupCode(out entry, 13, true))
                            {
                                ReportPrematureEnd(module);
                                return false;
                            }

                            switch (entry.Kind)
                            {
                                case 8:
                                    AppendRun(entry.Run);
                                    runDone = true;
                                    break;
                                case 10:
                                case 11:
                                    column += entry.Run;
                                    runLength += entry.Run;
                                    break;
                                default:
                                    ReportBadCode(module);
                                    stopped = true;
                                    break;
                            }
                        }
                        while (!runDone && !stopped);
                    }

                    if (stopped)
                    {
                        break;
                    }

                    AdvanceReference(ref referenceColumn);
                    break;
                case 3:
                    AdvanceReference(ref referenceColumn);
                    // Ends a run exactly at the reference column: column 10 and referenceColumn 25
                    // append 15.
                    AppendRun(referenceColumn - column);
                    referenceColumn += runs[referencePosition];
                    referencePosition++;
                    break;
                case 4:
                    AdvanceReference(ref referenceColumn);
                    // Same, lengthened by entry.Run, so Run 2 appends 17.
                    AppendRun(referenceColumn - column + entry.Run);
                    referenceColumn += runs[referencePosition];
                    referencePosition++;
                    break;
                case 5:
                    AdvanceReference(ref referenceColumn);
                    // Same, shortened by entry.Run, so Run 2 appends 13. referencePosition then
                    // steps back, moving referenceColumn back one run.
                    AppendRun(referenceColumn - column - entry.Run);
                    referencePosition--;
                    referenceColumn -= runs[referencePosition];
                    break;
                case 6:
                    // Fills the rest of the row as one run written directly, then reports an
                    // extension.
                    runs[runPosition] = rowPixelCount - column;
                    runPosition++;
                    ReportExtension(module);
                    stopped = true;
                    break;
                case 12:
                    runs[runPosition] = rowPixelCount - column;
                    runPosition++;
                    // After the remainder is stored, the next 4 bits must be zero or a bad code is
                    // reported. They are consumed either way, and endOfData is set.
                    if (!NeedBits(4))
                    {
                        ReportPrematureEnd(module);
                        return false;
                    }

                    if (GetBits(4) != 0)
                    {
                        ReportBadCode(module);
                    }

                    ClearBits(4);
                    endOfData = 1;
                    stopped = true;
                    break;
                default:
                    ReportBadCode(module);
                    stopped = true;
                    break;
            }
        }

        // When runLength is nonzero here, a zero run is appended. If runLength + column is still
        // below rowPixelCount, one more bit is read first and must be 1; a 0 is reported as a bad
        // code and the append is skipped.
        if (!stopped && runLength != 0)
        {
            if (runLength + column < rowPixelCount)
            {
                if (!NeedBits(1))
                {
                    ReportPrematureEnd(module);
                    return false;
                }

                if (GetBits(1) == 0)
                {
                    ReportBadCode(module);
                    stopped = true;
                }

                if (!stopped)
                {
                    ClearBits(1);
                }
            }

            if (!stopped)
            {
                AppendRun(0);
            }
        }

        CleanUpRuns(module);
        return true;
    }

    private bool InitializeRunLength()
    {
        SetupCodec();
        decoderKind = HuffmanNode.RunLength;
        // Differs from InitializeRunLengthWord only in asking for byte rather than word alignment.
        bool result = FaxControl.SetValue(FaxConstants.FAXMODE, new object[]
        {
            ResourceHandle.NORTC | ResourceHandle.NOEOL | ResourceHandle.BYTEALIGN
        });
        return result;
    }

    private bool InitializeRunLengthWord()
    {
        SetupCodec();
        decoderKind = HuffmanNode.RunLength;
        bool result = FaxControl.SetValue(FaxConstants.FAXMODE, new object[]
        {
            ResourceHandle.NORTC | ResourceHandle.NOEOL | ResourceHandle.WORDALIGN
        });
        return result;
    }

    /// <summary>
    /// Decodes one row per rowByteCount of count, reusing run slots from currentRunStart each time.
    /// A failed row is still passed to Options.Invoke, so partial output is written before false is
    /// returned.
    /// </summary>
    private bool DecodeOneDimensional(byte[] buffer, int offset, int count)
    {
        int start = currentRunStart;
        while (count > 0)
        {
            column = 0;
            runLength = 0;
            runPosition = start;
            if (!ExpandOneDimensional(StringTable.GetString2(1267884090)))
            {
                Options.Invoke(buffer, offset, runs, start, runPosition, rowPixelCount);
                return false;
            }

            Options.Invoke(buffer, offset, runs, start, runPosition, rowPixelCount);
            if ((Input & ResourceHandle.BYTEALIGN) != 0)
            {
                // Drops bits down to a byte boundary: 13 available bits clear 5.
                ClearBits(bitsAvailable - (bitsAvailable & -8));
            }
            else if ((Input & ResourceHandle.WORDALIGN) != 0)
            {
                // Word alignment: 21 available bits clear 5, leaving 16. With none left, a raw
                // position that IsWordAligned rejects is advanced by one byte.
                ClearBits(bitsAvailable - (bitsAvailable & -16));
                if (bitsAvailable == 0 && !IsWordAligned(FaxControl.RawPosition))
                {
                    FaxControl.RawPosition++;
                }
            }

            offset += rowByteCount;
            count -= rowByteCount;
            rowCount++;
        }

        return true;
    }

    private bool InitializeGroup4()
    {
        SetupCodec();
        // Registers the fieldInfo segments with FaxControl. Only this initializer sets isGroup4,
        // and it asks for NORTC alone.
        FaxControl.RegisterFields(fieldInfo, fieldInfo.Length);
        decoderKind = HuffmanNode.Group4;
        isGroup4 = true;
        bool result = FaxControl.SetValue(FaxConstants.FAXMODE, new object[]
        {
            ResourceHandle.NORTC
        });
        return result;
    }

    /// <summary>
    /// Each row starts with column and runLength at zero and referenceColumn at the first reference
    /// run. endOfData turns success into false, so an end code ends the call. On false, 13 bits are
    /// loaded and cleared and the partial row is written before returning.
    /// </summary>
    private bool DecodeGroup4(byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            column = 0;
            runLength = 0;
            runStart = currentRunStart;
            runPosition = currentRunStart;
            referencePosition = referenceRunStart;
            int referenceColumn = runs[referencePosition];
            referencePosition++;
            bool decoded = ExpandTwoDimensional(StringTable.GetString2(1267884078), referenceColumn);
            if (decoded && endOfData != 0)
            {
                decoded = false;
            }

            if (!decoded)
            {
                LoadBits(13);
                ClearBits(13);
                Options.Invoke(buffer, offset, runs, runStart, runPosition, rowPixelCount);
                return false;
            }

            Options.Invoke(buffer, offset, runs, runStart, runPosition, rowPixelCount);
            // A zero run closes the stored row. The starts are then swapped so this row serves as
            // the next reference.
            AppendRun(0);
            SwapRuns(ref currentRunStart, ref referenceRunStart);
            offset += rowByteCount;
            count -= rowByteCount;
            rowCount++;
        }

        return true;
    }

    /// <summary>
    /// EncodeRow takes no arguments, so the buffer and the offset advanced here are kept in fields.
    /// </summary>
    private bool EncodeGroup4(byte[] buffer, int offset, int count)
    {
        sourceBuffer = buffer;
        sourceOffset = offset;
        while (count > 0)
        {
            if (!EncodeRow())
            {
                return false;
            }

            // Each encoded row is copied into referenceLine before the next EncodeRow call.
            Buffer.BlockCopy(sourceBuffer, sourceOffset, referenceLine, 0, rowByteCount);
            sourceOffset += rowByteCount;
            count -= rowByteCount;
        }

        return true;
    }

    /// <summary>
    /// Calls PutBits(1, 12) twice, then flushes unless bitsAvailable is 8; always returns true.
    /// </summary>
    private bool FinishGroup4()
    {
        PutBits(1, 12);
        PutBits(1, 12);
        if (bitsAvailable != 8)
        {
            FlushBits();
        }

        return true;
    }

    /// <summary>
    /// Kind selects the branch in the expand methods, and Run gives the length to add or append.
    /// </summary>
    private struct CodeEntry
    {
        public byte Kind;
        public byte Bits;
        public int Run;
        public CodeEntry(byte kind, byte bits, int run)
        {
            Kind = kind;
            Bits = bits;
            Run = run;
        }
    }

    private struct TableNode
    {
        public short Code;
        public short Length;
        public short Value;
        public TableNode(short code, short length, short value)
        {
            Code = code;
            Length = length;
            Value = value;
        }
    }
}

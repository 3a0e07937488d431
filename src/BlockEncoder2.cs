/*
 * Encodes quantized coefficient blocks with JPEG progressive Huffman coding. SetEncoding picks one
 * of four modes from vav's fields and prepares tables or counters. EncodeBlock is then called once
 * per block group, and Finish closes the pass. In a statistics pass EmitSymbol only tallies
 * symbols in counts and no bits are written. In an output pass symbols become codes from
 * derivedTables, and EmitBits packs them into bytes, inserting a 0 after each 0xFF. End-of-block
 * runs and refinement correction bits carry across calls until a nonzero coefficient, a restart, a
 * size limit or Finish flushes them.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Media.Effects;

internal sealed class BlockEncoder2 : EncoderBase
{
    /// <summary>
    /// Set only by SetEncoding, and EncodeBlock dispatches on it, so SetEncoding must run before
    /// the first EncodeBlock call.
    /// </summary>
    private BlockEncoder2.EncodeMode mode;
    private bool gatherStatistics;
    /// <summary>
    /// Pending output bits, left-aligned so that the next byte to write sits in bits 23 to 16;
    /// putBits counts how many of them are valid.
    /// </summary>
    private int putBuffer;
    private int putBits;
    /// <summary>
    /// Previous DC value per component, so each block codes only the difference; SetEncoding resets
    /// it, and so do restarts in DC scans.
    /// </summary>
    private int[] lastDcValues = new int[4];
    /// <summary>
    /// AC table number used by every AC symbol; SetEncoding leaves it at the GetIndex value of the
    /// last component it visits.
    /// </summary>
    private int acTableIndex;
    /// <summary>
    /// Number of blocks whose remaining coefficients were all zero and that are still waiting to be
    /// coded as a single end-of-block run.
    /// </summary>
    private int eobRun;
    /// <summary>
    /// Count of correction bits in bitBuffer (each char holds 0 or 1) that belong to blocks already
    /// counted in eobRun. They are written right after that run's code, and the count is nonzero
    /// only while eobRun is.
    /// </summary>
    private int bufferedBitCount;
    private char[] bitBuffer;
    /// <summary>
    /// Calls left before the next restart marker; it is not consulted when aela is zero.
    /// </summary>
    private int restartsToGo;
    /// <summary>
    /// Marker number from 0 to 7, written after a 0xFF byte as byte 208 plus this value.
    /// </summary>
    private int nextRestartNumber;
    /// <summary>
    /// Per-table code slots for output passes; counts holds 257 symbol tallies per slot for
    /// statistics passes.
    /// </summary>
    private EncoderBase.CodeTable[] derivedTables = new EncoderBase.CodeTable[4];
    private long[][] counts = new long[4][];

    /// <summary>
    /// Keeps the context in vav and starts all four table slots empty; SetEncoding fills the slots
    /// that the scan's components name.
    /// </summary>
    public BlockEncoder2(DecodeContext context)
    {
        this.vav = context;
        for (int i = 0; i < 4; i++)
        {
            this.derivedTables[i] = null;
            this.counts[i] = null;
        }
    }

    public override void SetEncoding(bool gatherStatistics)
    {
        // An aelu of zero selects a DC mode and an aelw of zero selects a first pass; for example,
        // aelu 1 with aelw 2 gives AcRefine.
        this.gatherStatistics = gatherStatistics;
        if (this.vav.aelu == 0)
        {
            if (this.vav.aelw == 0)
            {
                this.mode = BlockEncoder2.EncodeMode.DcFirst;
            }
            else
            {
                this.mode = BlockEncoder2.EncodeMode.DcRefine;
            }
        }
        else if (this.vav.aelw == 0)
        {
            this.mode = BlockEncoder2.EncodeMode.AcFirst;
        }
        else
        {
            this.mode = BlockEncoder2.EncodeMode.AcRefine;
            // Only the AC refinement mode uses bitBuffer; it is allocated once and then reused by
            // later scans.
            if (this.bitBuffer == null)
            {
                this.bitBuffer = new char[1000];
            }
        }
        for (int i = 0; i < this.vav.aelo; i++)
        {
            CodecState state = this.vav.alxl()[this.vav.aelp[i]];
            this.lastDcValues[i] = 0;
            int table;
            // DC refinement components need no table, because EncodeDcRefine writes raw bits, so
            // they skip setup. DC tables come from GetDepth and AC tables from GetIndex.
            if (this.vav.aelu == 0)
            {
                if (this.vav.aelw != 0)
                {
                    continue;
                }
                table = state.GetDepth();
            }
            else
            {
                this.acTableIndex = state.GetIndex();
                table = state.GetIndex();
            }
            // A statistics pass checks the table number against the four slots and zeroes that
            // table's 257 counters, reusing an existing array. An output pass instead hands the
            // slot to vaw by reference.
            if (this.gatherStatistics)
            {
                if (table < 0 || table >= 4)
                {
                    this.vav.tlv(ErrorCode2.NoHuffmanTable, new object[]
                    {
                        table
                    });
                }
                if (this.counts[table] == null)
                {
                    this.counts[table] = new long[257];
                }
                Array.Clear(this.counts[table], 0, 257);
            }
            else
            {
                this.vaw(this.vav.aelu == 0, table, ref this.derivedTables[table]);
            }
        }
        // Each scan starts with empty bit, run and restart state, so nothing carries over from the
        // previous scan.
        this.eobRun = 0;
        this.bufferedBitCount = 0;
        this.putBuffer = 0;
        this.putBits = 0;
        this.restartsToGo = this.vav.aela;
        this.nextRestartNumber = 0;
    }

    public override bool EncodeBlock(Coefficient[][] blocks)
    {
        bool result;
        // Each call codes one group: the DC modes loop over aels blocks, and the AC modes read
        // only blocks[0][0]. A mode outside the enum reports NotCompiled through tlv and returns
        // false.
        switch (this.mode)
        {
            case BlockEncoder2.EncodeMode.DcFirst:
                result = this.EncodeDcFirst(blocks);
                break;
            case BlockEncoder2.EncodeMode.AcFirst:
                result = this.EncodeAcFirst(blocks);
                break;
            case BlockEncoder2.EncodeMode.DcRefine:
                result = this.EncodeDcRefine(blocks);
                break;
            case BlockEncoder2.EncodeMode.AcRefine:
                result = this.EncodeAcRefine(blocks);
                break;
            default:
                this.vav.tlv(ErrorCode2.NotCompiled, new object[0]);
                result = false;
                break;
        }
        return result;
    }

    public override void Finish()
    {
        // A statistics pass turns the counts into tables; an output pass flushes the last
        // end-of-block run and pads the final byte.
        if (this.gatherStatistics)
        {
            this.FinishStatisticsPass();
        }
        else
        {
            this.FinishPass();
        }
    }

    private bool EncodeDcFirst(Coefficient[][] blocks)
    {
        // A restart marker is due when aela is set and earlier calls have used up restartsToGo;
        // the counter is refilled at the end of this call.
        if (this.vav.aela != 0 && this.restartsToGo == 0)
        {
            this.EmitRestart(this.nextRestartNumber);
        }
        for (int block = 0; block < this.vav.aels; block++)
        {
            // The DC value is arithmetic-shifted by aelx and then coded as the difference from the
            // component's previous value.
            int value = BlockEncoder2.ShiftRight((int)blocks[block][0][0], this.vav.aelx);
            int component = this.vav.aelt[block];
            int difference = value - this.lastDcValues[component];
            this.lastDcValues[component] = value;
            value = difference;
            // A negative difference is sent as one less than its value, whose low bits form the
            // one's complement of the magnitude. For -3, difference becomes 3, bitCount is 2, and
            // EmitBits(-4, 2) writes 00.
            if (difference < 0)
            {
                difference = -difference;
                value--;
            }
            // bitCount is the bit length of the magnitude, so 5 gives 3 and 0 gives 0; a zero
            // difference sends the symbol with no extra bits.
            int bitCount = 0;
            while (difference != 0)
            {
                bitCount++;
                difference >>= 1;
            }
            if (bitCount > EncoderBase.vat + 1)
            {
                this.vav.tlv(ErrorCode2.BadDctCoefficient, new object[0]);
            }
            // The DC symbol is the bit count itself, coded in the table given by the component's
            // GetDepth.
            this.EmitSymbol(this.vav.alxl()[this.vav.aelp[component]].GetDepth(), bitCount);
            if (bitCount != 0)
            {
                this.EmitBits(value, bitCount);
            }
        }
        // Restart bookkeeping: with aela 2, a marker is written before the third call, the fifth
        // and so on. Marker numbers run 0 to 7 and wrap because of the mask with 7.
        if (this.vav.aela != 0)
        {
            if (this.restartsToGo == 0)
            {
                this.restartsToGo = this.vav.aela;
                this.nextRestartNumber++;
                this.nextRestartNumber &= 7;
            }
            this.restartsToGo--;
        }
        return true;
    }

    private bool EncodeAcFirst(Coefficient[][] blocks)
    {
        if (this.vav.aela != 0 && this.restartsToGo == 0)
        {
            this.EmitRestart(this.nextRestartNumber);
        }
        int run = 0;
        // Walks coefficient indices aelu through aelv in ScanOrder.qxt order, counting zeros in
        // run.
        for (int k = this.vav.aelu; k <= this.vav.aelv; k++)
        {
            int magnitude = (int)blocks[0][0][ScanOrder.qxt[k]];
            if (magnitude == 0)
            {
                run++;
            }
            else
            {
                int bits;
                // Magnitudes are shifted by aelx before testing, so a small coefficient that
                // shifts to zero still counts as a zero. A negative value sends ~magnitude, and
                // EmitBits keeps only its low bits.
                if (magnitude < 0)
                {
                    magnitude = -magnitude;
                    magnitude >>= this.vav.aelx;
                    bits = ~magnitude;
                }
                else
                {
                    magnitude >>= this.vav.aelx;
                    bits = magnitude;
                }
                if (magnitude == 0)
                {
                    run++;
                }
                else
                {
                    // A pending end-of-block run must be written before any coefficient of this
                    // block.
                    if (this.eobRun > 0)
                    {
                        this.EmitEobRun();
                    }
                    // Runs longer than 15 are split with symbol 240, each standing for 16 zeros; a
                    // run of 20 gives one 240 and leaves a run of 4.
                    while (run > 15)
                    {
                        this.EmitSymbol(this.acTableIndex, 240);
                        run -= 16;
                    }
                    int bitCount = 1;
                    while ((magnitude >>= 1) != 0)
                    {
                        bitCount++;
                    }
                    if (bitCount > EncoderBase.vat)
                    {
                        this.vav.tlv(ErrorCode2.BadDctCoefficient, new object[0]);
                    }
                    // The AC symbol packs run and size as run times 16 plus bitCount: run 3 with
                    // magnitude 5 gives 3*16+3 = 51.
                    this.EmitSymbol(this.acTableIndex, (run << 4) + bitCount);
                    this.EmitBits(bits, bitCount);
                    run = 0;
                }
            }
        }
        // Trailing zeros are not coded here. Instead the block joins eobRun, which is flushed once
        // it reaches 32767, the largest run whose length fits 14 extra bits.
        if (run > 0)
        {
            this.eobRun++;
            if (this.eobRun == 32767)
            {
                this.EmitEobRun();
            }
        }
        if (this.vav.aela != 0)
        {
            if (this.restartsToGo == 0)
            {
                this.restartsToGo = this.vav.aela;
                this.nextRestartNumber++;
                this.nextRestartNumber &= 7;
            }
            this.restartsToGo--;
        }
        return true;
    }

    private bool EncodeDcRefine(Coefficient[][] blocks)
    {
        if (this.vav.aela != 0 && this.restartsToGo == 0)
        {
            this.EmitRestart(this.nextRestartNumber);
        }
        // Each block sends one bit: bit aelx of its raw DC value, since EmitBits keeps only the
        // low bit. A value of 6 with aelx 1 sends 1. No symbols are counted, so a statistics pass
        // records nothing here.
        for (int block = 0; block < this.vav.aels; block++)
        {
            int value = (int)blocks[block][0][0];
            this.EmitBits(value >> this.vav.aelx, 1);
        }
        if (this.vav.aela != 0)
        {
            if (this.restartsToGo == 0)
            {
                this.restartsToGo = this.vav.aela;
                this.nextRestartNumber++;
                this.nextRestartNumber &= 7;
            }
            this.restartsToGo--;
        }
        return true;
    }

    private bool EncodeAcRefine(Coefficient[][] blocks)
    {
        if (this.vav.aela != 0 && this.restartsToGo == 0)
        {
            this.EmitRestart(this.nextRestartNumber);
        }
        // The first pass stores each shifted absolute value by index and finds lastOne, the last
        // index whose value is exactly 1.
        int lastOne = 0;
        int[] absoluteValues = new int[64];
        for (int k = this.vav.aelu; k <= this.vav.aelv; k++)
        {
            int value = (int)blocks[0][0][ScanOrder.qxt[k]];
            if (value < 0)
            {
                value = -value;
            }
            value >>= this.vav.aelx;
            absoluteValues[k] = value;
            if (value == 1)
            {
                lastOne = k;
            }
        }
        int run = 0;
        int pendingBits = 0;
        // This block's correction bits are staged in bitBuffer after the bits already held for the
        // pending run. That way they can join the run if the block ends without a new 1.
        int pendingOffset = this.bufferedBitCount;
        for (int k = this.vav.aelu; k <= this.vav.aelv; k++)
        {
            int value = absoluteValues[k];
            if (value == 0)
            {
                run++;
            }
            else
            {
                // Zero runs over 15 are split with symbol 240 only up to lastOne; after it, the
                // zeros fold into the end-of-block run. Each split first flushes the run and this
                // block's staged bits.
                while (run > 15 && k <= lastOne)
                {
                    this.EmitEobRun();
                    this.EmitSymbol(this.acTableIndex, 240);
                    run -= 16;
                    this.EmitBufferedBits(pendingOffset, pendingBits);
                    pendingOffset = 0;
                    pendingBits = 0;
                }
                // Values above 1 were already nonzero in earlier passes, so they contribute only
                // their low bit as a correction bit.
                if (value > 1)
                {
                    this.bitBuffer[pendingOffset + pendingBits] = (char)(value & 1);
                    pendingBits++;
                }
                else
                {
                    // A value of exactly 1 closes any pending run and codes run*16+1. It then
                    // sends 1 for a positive or 0 for a negative coefficient, followed by the
                    // correction bits staged since the last symbol.
                    this.EmitEobRun();
                    this.EmitSymbol(this.acTableIndex, (run << 4) + 1);
                    int sign = (blocks[0][0][ScanOrder.qxt[k]] < 0) ? 0 : 1;
                    this.EmitBits(sign, 1);
                    this.EmitBufferedBits(pendingOffset, pendingBits);
                    pendingOffset = 0;
                    pendingBits = 0;
                    run = 0;
                }
            }
        }
        // A block with leftover zeros or staged bits becomes part of eobRun, and raising
        // bufferedBitCount keeps its bits. Flushing above 937 leaves room for 63 more bits in the
        // 1000-entry buffer.
        if (run > 0 || pendingBits > 0)
        {
            this.eobRun++;
            this.bufferedBitCount += pendingBits;
            if (this.eobRun == 32767 || this.bufferedBitCount > 937)
            {
                this.EmitEobRun();
            }
        }
        if (this.vav.aela != 0)
        {
            if (this.restartsToGo == 0)
            {
                this.restartsToGo = this.vav.aela;
                this.nextRestartNumber++;
                this.nextRestartNumber &= 7;
            }
            this.restartsToGo--;
        }
        return true;
    }

    private void FinishPass()
    {
        // The run is written first so that FlushBits pads after it.
        this.EmitEobRun();
        this.FlushBits();
    }

    private void FinishStatisticsPass()
    {
        // Counts the pending run's symbol, then builds a ContextModel from counts once per table
        // number. The model is created in aekr for DC or aeks for AC when absent. done stops
        // components that share a table from repeating the work, and DC refinement components are
        // skipped.
        this.EmitEobRun();
        bool[] done = new bool[4];
        bool isDc = this.vav.aelu == 0;
        for (int i = 0; i < this.vav.aelo; i++)
        {
            CodecState state = this.vav.alxl()[this.vav.aelp[i]];
            int table = state.GetIndex();
            if (isDc)
            {
                if (this.vav.aelw != 0)
                {
                    continue;
                }
                table = state.GetDepth();
            }
            if (!done[table])
            {
                ContextModel model = null;
                if (isDc)
                {
                    if (this.vav.aekr[table] == null)
                    {
                        this.vav.aekr[table] = new ContextModel();
                    }
                    model = this.vav.aekr[table];
                }
                else
                {
                    if (this.vav.aeks[table] == null)
                    {
                        this.vav.aeks[table] = new ContextModel();
                    }
                    model = this.vav.aeks[table];
                }
                this.vaw(model, this.counts[table]);
                done[table] = true;
            }
        }
    }

    private void EmitByte(int value)
    {
        this.vav.aekh.__na81c455a44cf7e3adf199f37(value);
    }

    /// <summary>
    /// In a statistics pass nothing is written. Otherwise the low size bits of code are placed
    /// under the pending bits, and each full byte is taken from bits 23 to 16, with a 0 written
    /// after any 255. Example: from an empty buffer, EmitBits(5, 3) leaves 101 in bits 23 to 21 and
    /// putBits at 3.
    /// </summary>
    private void EmitBits(int code, int size)
    {
        int buffer = code;
        if (size == 0)
        {
            this.vav.tlv(ErrorCode2.HuffmanMissingCode, new object[0]);
        }
        if (!this.gatherStatistics)
        {
            buffer &= (1 << size) - 1;
            this.putBits += size;
            buffer <<= 24 - this.putBits;
            buffer |= this.putBuffer;
            while (this.putBits >= 8)
            {
                int value = buffer >> 16 & 255;
                this.EmitByte(value);
                if (value == 255)
                {
                    this.EmitByte(0);
                }
                buffer <<= 8;
                this.putBits -= 8;
            }
            this.putBuffer = buffer;
        }
    }

    /// <summary>
    /// Pads the partial byte with 1 bits. With putBits 3, seven ones make 10 bits, so one byte is
    /// written and the reset drops the 2 leftover pad bits; with putBits 0 nothing is written.
    /// </summary>
    private void FlushBits()
    {
        this.EmitBits(127, 7);
        this.putBuffer = 0;
        this.putBits = 0;
    }

    /// <summary>
    /// Counts the symbol in statistics passes; in output passes writes code vax[symbol] with length
    /// vay[symbol] from the slot's derived table.
    /// </summary>
    private void EmitSymbol(int table, int symbol)
    {
        if (this.gatherStatistics)
        {
            this.counts[table][symbol] += 1L;
        }
        else
        {
            this.EmitBits((int)this.derivedTables[table].vax[symbol], (int)this.derivedTables[table].vay[symbol]);
        }
    }

    /// <summary>
    /// Writes count staged correction bits starting at offset, one bit each; statistics passes skip
    /// them.
    /// </summary>
    private void EmitBufferedBits(int offset, int count)
    {
        if (!this.gatherStatistics)
        {
            for (int i = 0; i < count; i++)
            {
                this.EmitBits((int)this.bitBuffer[offset + i], 1);
            }
        }
    }

    /// <summary>
    /// The run symbol is the run's bit length minus one, times 16, followed by that many low bits
    /// of the run: eobRun 5 gives bitCount 2, symbol 32 and bits 01. Lengths beyond 14 are
    /// reported. Buffered correction bits follow, then both counters reset.
    /// </summary>
    private void EmitEobRun()
    {
        if (this.eobRun > 0)
        {
            int remaining = this.eobRun;
            int bitCount = 0;
            while ((remaining >>= 1) != 0)
            {
                bitCount++;
            }
            if (bitCount > 14)
            {
                this.vav.tlv(ErrorCode2.HuffmanMissingCode, new object[0]);
            }
            this.EmitSymbol(this.acTableIndex, bitCount << 4);
            if (bitCount != 0)
            {
                this.EmitBits(this.eobRun, bitCount);
            }
            this.eobRun = 0;
            this.EmitBufferedBits(0, this.bufferedBitCount);
            this.bufferedBitCount = 0;
        }
    }

    /// <summary>
    /// Flushes the pending run, then, in output passes, pads and writes 0xFF and 208 plus the
    /// number. The coding state then resets so the next interval depends on nothing before it: DC
    /// predictions for DC scans, and the run and buffered bits for AC scans.
    /// </summary>
    private void EmitRestart(int restartNumber)
    {
        this.EmitEobRun();
        if (!this.gatherStatistics)
        {
            this.FlushBits();
            this.EmitByte(255);
            this.EmitByte(208 + restartNumber);
        }
        if (this.vav.aelu == 0)
        {
            for (int i = 0; i < this.vav.aelo; i++)
            {
                this.lastDcValues[i] = 0;
            }
        }
        else
        {
            this.eobRun = 0;
            this.bufferedBitCount = 0;
        }
    }

    /// <summary>
    /// Arithmetic shift, so negative values round down: -3 shifted by 1 gives -2.
    /// </summary>
    private static int ShiftRight(int value, int shift)
    {
        int result = value >> shift;
        return result;
    }

    private enum EncodeMode
    {
        DcFirst,
        AcFirst,
        DcRefine,
        AcRefine
    }
}

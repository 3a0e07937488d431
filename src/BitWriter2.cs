using System;

/// <summary>
/// Packs bits from the most significant end of each byte; after a byte equal to 0xFF the next byte
/// takes only seven bits, so its top bit stays zero.
/// </summary>
internal sealed class BitWriter2 {
    internal byte[] Data;
    internal int BytePosition;
    /// <summary>
    /// Counts free bits left in the current byte: 8 means the byte is untouched, which the byte
    /// count relies on.
    /// </summary>
    internal int BitPosition = 8;

    /// <summary> Constructs an empty buffer
    /// 
    /// </summary>
    public BitWriter2() {
        Data = new byte[32];
    }
    
    /// <summary> Returns the byte count in the internal buffer.
    /// 
    /// </summary>
    /// <returns> The byte count in the internal buffer
    /// </returns>
    public int GetByteCount() {
        // A partly filled current byte counts as one more byte.
        int size = BitPosition == 8 ? BytePosition : BytePosition + 1;
        return size;
    }

    /// <summary> Returns the internal byte buffer
    /// 
    /// </summary>
    /// <returns> The internal byte buffer
    /// </returns>
    public byte[] GetBuffer() {
        byte[] buf = Data;
        return buf;
    }

    /// <summary> Resets the internal buffer and sets it to "zero" byte length
    /// </summary>
    public void Reset() {
        BytePosition = 0;
        BitPosition = 8;
        ArrayUtil.Fill(Data, (byte) 0);
    }

    /// <summary> Writes the specified bit at the end of the preceding bits.
    /// 
    /// </summary>
    /// <param name="bit">The bit to be written.
    /// </param>
    public void WriteBit(int bit) {
        Data[BytePosition] |= (byte) (bit << --BitPosition);
        if (BitPosition == 0) {
            if (Data[BytePosition] != (byte) 0xFF) {
                BitPosition = 8;
            } else {
                // Seven bits after a full byte reserve a zero top bit in the following byte.
                BitPosition = 7;
            }
            BytePosition++;

            // Grows by 16 bytes when the last byte fills, so the current position always stays
            // inside the array.
            if (BytePosition == Data.Length) {
                // Expand internal buffer in a chunk of 16 bytes
                var nbuf = Data;
                Data = new byte[nbuf.Length + 16];
                Array.Copy(nbuf, 0, Data, 0, nbuf.Length);
            }
        }
    }
    
    /// <summary> Writes the 'n' least significant bits of the specified value at the
    /// end of the preceding bits. Other bits are ignored.
    /// 
    /// 
    /// </summary>
    /// <param name="val">The value to be written.
    /// 
    /// </param>
    /// <param name="n">The number of bits to write from 'val'. Should be less than
    /// or equal to 32.
    /// </param>
    public void WriteBits(int val, int n) {
        // Free bits left in the array; the buffer grows when fewer than n plus two remain, so a
        // single write never runs past the end.
        int cfill = (Data.Length - BytePosition << 3) - 8 + BitPosition;
        if (cfill <= n + 2) {
            var nbuf = Data;
            Data = new byte[nbuf.Length + 16];
            Array.Copy(nbuf, 0, Data, 0, nbuf.Length);
        }
        if (n >= BitPosition) {
            n -= BitPosition;
            Data[BytePosition] |= (byte) (val >> n);
        
            if (Data[BytePosition] != (byte) 0xFF) {
                BitPosition = 8;
            } else {
                BitPosition = 7;
            }
            BytePosition++;
        
            while (n >= BitPosition) {
                n -= BitPosition;
                // The mask clears the bit above the usable ones, keeping the reserved top bit zero
                // after a 0xFF byte.
                Data[BytePosition] |= (byte) ((val >> n) & ~(1 << BitPosition));
                if (Data[BytePosition] != (byte) 0xFF) {
                    BitPosition = 8;
                } else {
                    BitPosition = 7;
                }
                BytePosition++;
            }
        }
        if (n > 0) {
            BitPosition -= n;
            Data[BytePosition] |= (byte) (((val & ((1 << n) - 1)) << BitPosition));
        }
        if (BitPosition == 0) {
            if (Data[BytePosition] != (byte) 0xFF) {
                BitPosition = 8;
            } else {
                BitPosition = 7;
            }
            BytePosition++;
        }
    }
    
    /// <summary> Copies the written bytes into the given array.
    /// 
    /// </summary>
    /// <param name="data">The byte array to fill. If null a new one is created.
    /// 
    /// </param>
    /// <returns> The byte array holding the written data
    /// </returns>
    public byte[] GetBytes(byte[] data) {
        if (data == null) {
            // Create a new one
            data = new byte[BitPosition == 8 ? BytePosition : BytePosition + 1];
        }
        
        // The caller's array must hold at least the byte count, or the copy throws.
        Array.Copy(Data, 0, data, 0, BitPosition == 8 ? BytePosition : BytePosition + 1);

        var chunksum = data;
        return chunksum;
    }

    /// <summary>Returns a string description of this
    /// 
    /// </summary>
    /// <returns> The string description of this
    /// </returns>
    public override System.String ToString() {
        var length = BytePosition * 8 + (8 - BitPosition);
        return StringTable.GetString2(1267907672) + length + 
        StringTable.GetString2(1267907650) + BytePosition + 
        StringTable.GetString2(1267907639) + BitPosition;
    }
}

using System;

/// <summary>
/// Bits are gathered least significant first and written out two bytes at a time; the byte array
/// never grows, so callers must keep writes within its capacity.
/// </summary>
internal class BitOutputBuffer {
    private int pendingBitCount;
    private uint pendingBits;
    protected byte[] ByteBuffer;
    private int writePos;
    private int readPos;
    
    /// <summary> Creates a new output buffer object, with default initial buffer
    /// capacity.
    /// </summary>
    public BitOutputBuffer() : this(4096) {

    }

    /// <summary> Creates a new output buffer object, with 'initSize' as the initial
    /// buffer capacity, in bytes.
    /// 
    /// </summary>
    /// <param name="initSize">The initial buffer capacity, in bytes
    /// </param>
    public BitOutputBuffer(int initSize) {
        ByteBuffer = new byte[initSize];
    }
    
    /// <summary> Writes the pending bits, if any, to the byte buffer.
    /// 
    /// <p>If no bit is waiting to be written then nothing is done.</p>
    /// </summary>
    public void FlushBits() {
        // Write pending bits if any
        if (pendingBitCount > 0) {
            // At most 15 bits can be pending, so a flush writes one or two bytes.
            ByteBuffer[writePos++] = (byte) pendingBits;

            if (pendingBitCount > 8) {
                ByteBuffer[writePos++] = (byte) (pendingBits >> 8);
            }
        }

        // Reset some variables
        pendingBits = 0;
        pendingBitCount = 0;
    }

    /// <summary> Reads bytes from the byte buffer into the specified array.
    /// 
    /// </summary>
    /// <param name="bytes">The byte array to read into
    /// </param>
    /// <param name="pos">The position in 'bytes' to start writing to
    /// 
    /// </param>
    /// <param name="count">The number of bytes to read
    /// 
    /// </param>
    /// <returns> The number of bytes read.
    /// </returns>
    public int ReadBytes(byte[] bytes, int pos, int count) {
        // Whole pending bytes are moved into the buffer first so a read includes them.
        if (pendingBitCount >= 8) {
            // Write pending bits to a new byte, and add it to buffer
            ByteBuffer[writePos++] = ( byte ) pendingBits;
            pendingBits >>= 8;
            pendingBitCount -= 8;
        }

        // When the request reaches the end of the written data, everything left is returned and
        // both positions reset to zero.
        bool moreDataThanSpace = count > writePos - readPos;
        if (moreDataThanSpace) {
            count = writePos - readPos;
            Array.Copy(ByteBuffer, readPos, bytes, pos, count);
            readPos = 0;
            writePos = 0;
            return count;
        } else {
            Array.Copy(ByteBuffer, readPos, bytes, pos, count);
            readPos += count;
            return count;
        }
    }
    
    /// <summary> Forgets the bytes currently in the buffer. The capacity remains the
    /// same (i.e. the buffer is not shrinked).
    /// </summary>
    public void Reset() {
        readPos = 0;
        writePos = 0;
        // Pending bits are cleared here, so no stale bits are ORed into the next write.
        pendingBits = 0;
        pendingBitCount = 0; // Clear pending bits
    }

    /// <summary> Returns a byte array that holds the written data
    /// 
    /// </summary>
    /// <returns> The byte array that holds the data
    /// </returns>
    public byte[] ToArray() {
        // Copies the unread bytes and then empties the buffer; pending bits stay pending.
        var buf = new byte[writePos - readPos];
        Array.Copy(ByteBuffer, readPos, buf, 0, buf.Length);
        readPos = 0;
        writePos = 0;

        var res = buf;
        return res;
    }

    /// <summary> Writes bits to the byte array, in a packed fashion.
    /// 
    /// 
    /// </summary>
    /// <param name="code">Bits are taken from the "length" least significant bits of this
    /// value and written in packed fashion to "this"
    /// 
    /// </param>
    /// <param name="length">The number of bits to write to "this"
    /// 
    /// </param>
    public void WriteBits(int code, int length) {
        // Write bits to pending bits
        pendingBits |= (uint) (code << pendingBitCount);
        pendingBitCount += length;

        // Write pending bits as much as possible
        if (pendingBitCount >= 16) {
            // Write 2 bytes to byte array
            ByteBuffer[writePos++] = ( byte ) pendingBits;
            ByteBuffer[writePos++] = ( byte ) (pendingBits >> 8);
            pendingBits >>= 16;
            pendingBitCount -= 16;
        }
    }

    public void WriteBytes(byte[] src, int off, int len) {
        Array.Copy(src, off, ByteBuffer, writePos, len);
        writePos += len;
    }
    #region New Write methods

    /// <summary> Writes the byte value at the end of the preceding bytes.
    /// 
    /// 
    /// </summary>
    /// <param name="b">The value to be written as an unsigned byte. Only the 8 least
    /// significant bits are taken.
    /// </param>
    public void WriteByte(int b) {
        ByteBuffer[writePos++] = ( byte ) (b & 0xFF);
    }

    /// <summary> Writes the specified value as a 4-byte signed integer at the end of the
    /// preceding bytes. Least significant byte is written first.
    /// 
    /// 
    /// </summary>
    /// <param name="v">The value to be written.
    /// </param>
    public void WriteInt32(int v) {
        ByteBuffer[writePos++] = ( byte ) (v & 0xFF);
        ByteBuffer[writePos++] = ( byte ) ((v >> 8) & 0xFF);
        ByteBuffer[writePos++] = ( byte ) ((v >> 16) & 0xFF);
        // The shift is arithmetic, so the mask keeps only the top byte of negative values.
        ByteBuffer[writePos++] = ( byte ) ((ulong)(v >> 24) & 0xFF);
    }

    /// <summary> Writes the specified value as a 2-byte integer at the end of the
    /// preceding bytes. Least significant byte is written first.
    /// 
    /// 
    /// </summary>
    /// <param name="v">The value to be written. Only the 16 least significant bits
    /// are taken.
    /// </param>
    public void WriteInt16LittleEndian(int v) {
        ByteBuffer[writePos++] = ( byte ) (v & 0xFF);
        ByteBuffer[writePos++] = ( byte ) ((v >> 8) & 0xFF);
    }

    /// <summary>Writes a "short" with the most significant byte first.
    /// 
    /// </summary>
    /// <param name="v">The value to be written. Only the 16 least significant bits
    /// are taken.
    /// </param>
    public void WriteInt16BigEndian(int v) {
        ByteBuffer[writePos++] = ( byte ) ((v >> 8) & 0xFF);
        ByteBuffer[writePos++] = ( byte ) (v & 0xFF);
    }

    #endregion

    /// <returns> Returns the number of pending bits.
    /// 
    /// </returns>
    public int GetBitCount() {
        int bCount = pendingBitCount;
        return bCount;
    }

    public bool IsEmpty() {
        // Only written bytes count; pending bits and already read bytes do not affect this result.
        bool boriZero = writePos == 0;
        return boriZero;
    }
}

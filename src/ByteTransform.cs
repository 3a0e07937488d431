internal abstract partial class ByteTransform : BufferBase
{
    public abstract void Initialize(bool forEncryption, Element parameters);

    public abstract string ReadText();

    public abstract int GetBlockSize();

    public abstract int GetOutputSize(int inputLength);

    public abstract int GetInputSize(int inputLength);

    public abstract byte[] ProcessByte(byte input);

    public abstract byte[] ProcessBytes(byte[] input, int inOff, int length);

    public abstract byte[] FinishBytes(byte[] input, int inOff, int length);

    public abstract byte[] FinishBytes();

    public abstract void Reset();

    protected ByteTransform()
    {
    }

    /// <summary>
    /// A shared zero-length array that subclasses can return when there is no output.
    /// </summary>
    protected static readonly byte[] EmptyBuffer = new byte[0];

    /// <summary>
    /// Adapts the array-returning ProcessByte to a caller's buffer. A null result means nothing was
    /// produced, so nothing is written and 0 is returned.
    /// </summary>
    public virtual int ProcessByte(byte input, byte[] output, int outOff)
    {
        byte[] result = ProcessByte(input);
        if (result == null)
        {
            return 0;
        }
        // The check runs before copying, so an undersized buffer throws and is left untouched. For
        // example, outOff 10 with an 8-byte result overflows a 16-byte buffer.
        if (outOff + result.Length > output.Length)
        {
            throw new BufferOverflowException(StringTable.GetString2(1267746204));
        }
        result.CopyTo(output, outOff);
        return result.Length;
    }

    public virtual byte[] ProcessBytes(byte[] input)
    {
        return ProcessBytes(input, 0, input.Length);
    }

    public virtual int ProcessBytes(byte[] input, byte[] output, int outOff)
    {
        return ProcessBytes(input, 0, input.Length, output, outOff);
    }

    /// <summary>
    /// Follows the same copy-out rule as the single-byte overload and returns the count of bytes
    /// placed at outOff.
    /// </summary>
    public virtual int ProcessBytes(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        byte[] result = ProcessBytes(input, inOff, length);
        if (result == null)
        {
            return 0;
        }
        if (outOff + result.Length > output.Length)
        {
            throw new BufferOverflowException(StringTable.GetString2(1267746204));
        }
        result.CopyTo(output, outOff);
        return result.Length;
    }

    public virtual byte[] FinishBytes(byte[] input)
    {
        return FinishBytes(input, 0, input.Length);
    }

    /// <summary>
    /// Flushes the remaining output through the parameterless FinishBytes and copies it to output
    /// at outOff, with the same overflow check.
    /// </summary>
    public virtual int ProcessFinalBlock(byte[] output, int outOff)
    {
        byte[] result = FinishBytes();
        if (outOff + result.Length > output.Length)
        {
            throw new BufferOverflowException(StringTable.GetString2(1267746204));
        }
        result.CopyTo(output, outOff);
        return result.Length;
    }

    public virtual int FinishBytes(byte[] input, byte[] output, int outOff)
    {
        return FinishBytes(input, 0, input.Length, output, outOff);
    }

    public virtual int FinishBytes(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        // Input is processed first, and the final block goes right after it at outOff + written.
        // For example, 16 processed bytes at outOff 0 put the final block at offset 16.
        int written = ProcessBytes(input, inOff, length, output, outOff);
        written += ProcessFinalBlock(output, outOff + written);
        return written;
    }
}

/*
 * Passes bytes through unchanged, one at a time: the block size is 1, and CopyBytes copies a
 * single byte from input to output and returns 1. Activate must run first, because CopyBytes
 * throws until it has. Reset does nothing.
 */
using System;

internal sealed class ByteCopier : IByteTransform
{
    private bool activated;

    public ByteCopier()
    {
    }

    public void Activate(bool enabled, Element element)
    {
        activated = true;
    }

    public string DisplayName
    {
        get
        {
            return StringTable.GetString2(1267742157);
        }
    }

    public bool CanReuse
    {
        get
        {
            return true;
        }
    }

    public int GetBlockSize()
    {
        return 1;
    }

    /// <summary>
    /// Both offsets must leave room for one byte; otherwise BufferOverflowException is thrown
    /// before any write.
    /// </summary>
    public int CopyBytes(byte[] input, int inputOffset, byte[] output, int outputOffset)
    {
        bool notActivated = !activated;
        if (notActivated)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267742138));
        }

        bool inputTooShort = inputOffset + 1 > input.Length;
        if (inputTooShort)
        {
            throw new BufferOverflowException(StringTable.GetString2(1267745025));
        }

        bool outputTooShort = outputOffset + 1 > output.Length;
        if (outputTooShort)
        {
            throw new BufferOverflowException(StringTable.GetString2(1267746204));
        }

        for (int index = 0; index < 1; index++)
        {
            output[outputOffset + index] = input[inputOffset + index];
        }

        return 1;
    }

    public void Reset()
    {
    }
}

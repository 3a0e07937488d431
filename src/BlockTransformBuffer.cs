/// <summary>
/// Buffers bytes for a crypto transform so that TransformBlock only ever receives whole blocks,
/// keeping any partial block until more data arrives or Finish runs. TransformBlock writes its
/// output back over buffer, which is never returned. Finish passes the held tail to
/// TransformFinalBlock and returns its result.
/// </summary>
public sealed class BlockTransformBuffer
{
    private System.Security.Cryptography.ICryptoTransform transform;
    
    private byte[] buffer;
    
    private int blockSize;
    
    private int filled;
    
    /// <summary>
    /// The block size is taken from the transform's InputBlockSize.
    /// </summary>
    public BlockTransformBuffer(System.Security.Cryptography.ICryptoTransform transform)
		: this(transform, transform.InputBlockSize)
    {
    }
    
    public BlockTransformBuffer(System.Security.Cryptography.ICryptoTransform transform, int blockSize)
    {
        this.transform = transform;
        this.blockSize = blockSize;
        buffer = new byte[blockSize];
    }
    
    ~BlockTransformBuffer()
    {
        System.Array.Clear(buffer, 0, blockSize);
    }
    
    /// <summary>
    /// Zeroes the held bytes and restarts block counting; the transform itself is left untouched.
    /// </summary>
    public void Reset()
    {
        System.Array.Clear(buffer, 0, blockSize);
        filled = 0;
    }
    
    public void Write(byte[] data)
    {
        WriteRange(data, 0, data.Length);
    }
    
    public void WriteRange(byte[] data, int offset, int count)
    {
        // With blockSize 16, filled 10 and count 40, copied is 6 and completes the buffer, blocks
        // is 34/16 = 2, copied ends at 38, and the last 2 bytes start the next buffer.
        int copied = System.Math.Min(blockSize - filled, count);
        System.Buffer.BlockCopy(data, offset, buffer, filled, copied);
        filled += copied;
        if (filled == blockSize)
        {
            transform.TransformBlock(buffer, 0, blockSize, buffer, 0);
            int blocks = (count - copied) / blockSize;
            for (int i = 0; i < blocks; i++)
            {
                transform.TransformBlock(data, copied + offset, blockSize, buffer, 0);
                copied += blockSize;
            }
            filled = count - copied;
            if (filled > 0)
            {
                System.Buffer.BlockCopy(data, offset + copied, buffer, 0, filled);
            }
        }
    }
    
    public byte[] Finish()
    {
        return transform.TransformFinalBlock(buffer, 0, filled);
    }
}

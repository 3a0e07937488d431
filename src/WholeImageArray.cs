/// <summary>
/// A whole-image array of rows of T (the coefficient blocks of one component), accessed a band of
/// rows at a time. trh names the compression state that range faults are reported to.
/// </summary>
internal sealed class WholeImageArray<T> where T : new()
{
    private readonly T[][] rows;
    private DecodeContext owner;

    public WholeImageArray(int width, int height)
    {
        rows = new T[height][];
        for (int i = 0; i < height; i++)
        {
            rows[i] = new T[width];
            for (int j = 0; j < width; j++)
            {
                rows[i][j] = new T();
            }
        }
    }

    public void trh(DecodeContext context)
    {
        owner = context;
    }

    /// <summary>The rows startRow .. startRow + count - 1 (the row arrays themselves, not copies).</summary>
    public T[][] tri(int startRow, int count)
    {
        if (startRow < 0 || count < 0 || startRow + count > rows.Length)
        {
            if (owner != null)
            {
                owner.tlv(ErrorCode2.BadBufferMode);
            }
            throw new System.ArgumentOutOfRangeException("startRow");
        }
        T[][] band = new T[count][];
        System.Array.Copy(rows, startRow, band, 0, count);
        return band;
    }
}

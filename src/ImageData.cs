/// <summary>
/// A picture of a workbook's drawing group (BlipStore): its bytes, its kind (an [MS-ODRAW] blip
/// type: 5 JPEG, 6 PNG, 7 DIB), the digest that finds it again, and its index in the store.
/// </summary>
internal sealed class ImageData
{
    private readonly int index;

    private readonly byte[] data;

    private readonly int kind;

    private readonly byte[] digest;

    public ImageData(int index, byte[] data, int kind, byte[] digest)
    {
        this.index = index;
        this.data = data;
        this.kind = kind;
        this.digest = digest;
    }

    /// <summary>The index in the store, from 0 (a shape names it from 1).</summary>
    public int adng()
    {
        return index;
    }

    public byte[] GetData()
    {
        return data;
    }

    public int GetKind()
    {
        return kind;
    }

    public byte[] GetDigest()
    {
        return digest;
    }
}

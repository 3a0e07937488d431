/// <summary>
/// Binary entry stored under a key.
/// </summary>
internal sealed class KeyedData : SerializableElement
{
    private readonly HashingConstants key;
    private readonly byte[] data;

    internal KeyedData(HashingConstants key, PictureSettings source)
    {
        this.key = key;
        data = source.GetBytes();
    }

    public HashingConstants Key()
    {
        return key;
    }

    public byte[] Data()
    {
        // A clone, so a caller changing the returned array leaves the stored bytes as they are.
        return (byte[])data.Clone();
    }

    public override void WriteTo(DigestWriter writer)
    {
        // Hands WriteEntry the stored array itself, together with the key and true.
        writer.WriteEntry(key, data, true);
    }
}

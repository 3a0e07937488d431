/// <summary>
/// The key flags: the data bytes, first byte lowest.
/// </summary>
internal sealed class Int32Property : Property
{
    public Int32Property(bool isCritical, byte[] data)
        : base(PropertyKey.Int, isCritical, data)
    {
    }

    public int GetValue()
    {
        int flags = 0;
        for (int i = 0; i < jah.Length && i < 4; i++)
        {
            flags |= jah[i] << (i * 8);
        }
        return flags;
    }
}

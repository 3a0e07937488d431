/// <summary>
/// One signature property (an OpenPGP signature subpacket): its type, whether it is critical, and
/// its data bytes.
/// </summary>
internal class Property
{
    private readonly PropertyKey key;
    private readonly bool critical;
    protected readonly byte[] jah;

    protected internal Property(PropertyKey key, bool critical, byte[] data)
    {
        this.key = key;
        this.critical = critical;
        this.jah = data;
    }

    public PropertyKey GetKey()
    {
        return key;
    }

    /// <summary>True where the property is marked critical.</summary>
    public bool IsPresent()
    {
        return critical;
    }

    /// <summary>The data read as an unsigned big-endian number.</summary>
    protected long ReadBigEndian()
    {
        long value = 0;
        for (int i = 0; i < jah.Length; i++)
        {
            value = (value << 8) | jah[i];
        }
        return value;
    }
}

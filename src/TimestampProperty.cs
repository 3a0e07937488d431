/// <summary>
/// The issuer's key ID (eight bytes, big-endian).
/// </summary>
internal sealed class TimestampProperty : Property
{
    public TimestampProperty(bool isCritical, byte[] data)
        : base(PropertyKey.Timestamp, isCritical, data)
    {
    }

    public long GetValue()
    {
        return ReadBigEndian();
    }
}

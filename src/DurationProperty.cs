/// <summary>
/// The key's lifetime in seconds after its creation (0: none).
/// </summary>
internal sealed class DurationProperty : Property
{
    public DurationProperty(bool isCritical, byte[] data)
        : base(PropertyKey.Duration, isCritical, data)
    {
    }

    public long GetValue()
    {
        return ReadBigEndian();
    }
}

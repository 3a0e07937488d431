/// <summary>
/// The signature's lifetime in seconds after its creation (0: none).
/// </summary>
internal sealed class CounterProperty : Property
{
    public CounterProperty(bool isCritical, byte[] data)
        : base(PropertyKey.Counter, isCritical, data)
    {
    }

    public long GetValue()
    {
        return ReadBigEndian();
    }
}

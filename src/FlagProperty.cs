/// <summary>
/// Whether the user ID is the key's primary one.
/// </summary>
internal sealed class FlagProperty : Property
{
    public FlagProperty(bool isCritical, byte[] data)
        : base(PropertyKey.Flag, isCritical, data)
    {
    }

    public bool GetValue()
    {
        return jah.Length > 0 && jah[0] != 0;
    }
}

/// <summary>
/// Wraps a TypeTag2 value, built either from an int or from another tag's afvc().xkv().
/// </summary>
internal sealed class FixedRecord : TypeTag2
{
    public FixedRecord(int value) : base(value)
    {
    }

    public FixedRecord(TypeTag2 source) : base(source.afvc().xkv())
    {
    }
}

/// <summary>
/// A notation (name-value pair) attached to a signature.
/// </summary>
internal sealed class ElementProperty : Property
{
    public ElementProperty(bool isCritical, byte[] data)
        : base(PropertyKey.Element, isCritical, data)
    {
    }
}

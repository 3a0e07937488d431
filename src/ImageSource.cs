/// <summary>
/// The placement of a shape inline in the text, like a large character: only its size.
/// </summary>
internal sealed class ImageSource : Anchor
{
    public ImageSource(Size2 size)
        : base(size)
    {
    }

    internal override Anchor __n663f3f928fc334fc64570fc8()
    {
        return new ImageSource(GetSize());
    }
}

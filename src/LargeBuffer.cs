/// <summary>
/// BitOutputBuffer subclass that always passes 65536 to its base constructor.
/// </summary>
internal sealed class LargeBuffer : BitOutputBuffer
{
    public LargeBuffer() : base(65536)
    {
    }
}

/// <summary>
/// Holds two unsigned 16-bit values that are read and set as ints.
/// </summary>
internal sealed class Chunk
{
    private ushort first;
    
    private ushort second;
    
    public Chunk(ushort first, ushort second)
    {
        this.first = first;
        this.second = second;
    }
    
    public int First()
    {
        return first;
    }
    
    public void First(int value)
    {
        // Values outside 0 to 65535 wrap, so 70000 is stored as 4464.
        first = (ushort)value;
    }
    
    public int Second()
    {
        return second;
    }
    
    public void Second(int value)
    {
        second = (ushort)value;
    }
}

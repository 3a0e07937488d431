/// <summary>
/// Abstract holder of a fixed-size byte array with indexed reads; subclasses supply Length.
/// </summary>
internal abstract class ByteSource2
{
    protected internal byte[] Data;
    public abstract int Length();
    protected internal ByteSource2(int size)
    {
        Data = new byte[size];
    }

    public virtual byte ByteAt(int index)
    {
        byte value = Data[index];
        return value;
    }
}

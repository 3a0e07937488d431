/// <summary>
/// A typed record inside a byte buffer (a tag of an ICC profile): its type signature and where
/// its data lies in the buffer.
/// </summary>
internal abstract class RecordBase
{
    public int Type;

    public byte[] Data;

    public int Offset;

    public int Length;

    protected internal RecordBase(int type, byte[] data, int offset, int length)
    {
        Type = type;
        Data = data;
        Offset = offset;
        Length = length;
    }

    /// <summary>The type as its four-character signature.</summary>
    public override string ToString()
    {
        char[] signature = new char[4];
        for (int i = 0; i < 4; i++)
        {
            signature[i] = (char)(Type >> (24 - 8 * i) & 0xFF);
        }
        return new string(signature);
    }
}

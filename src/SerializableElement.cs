internal abstract class SerializableElement : Element2
{
    public abstract void WriteTo(DigestWriter writer);

    protected SerializableElement()
    {
    }

    /// <summary>
    /// The element writes itself through WriteObject into a fresh in-memory stream, and the bytes
    /// are taken only after that write completes. Each call builds a new array.
    /// </summary>
    public byte[] ToBytes()
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        DigestWriter writer = new DigestWriter(stream);
        writer.WriteObject(this);
        byte[] bytes = stream.ToArray();
        return bytes;
    }
}

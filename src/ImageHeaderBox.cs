/// <summary>
/// The JP2 image header box ('ihdr'): image size, number of components, bits per component,
/// compression type and whether the colourspace is unknown or intellectual property is present.
/// </summary>
internal sealed class ImageHeaderBox : ProfileBase
{
    internal readonly int Height;
    internal readonly int Width;
    internal readonly int ComponentCount;
    internal readonly int BitsPerComponent;
    internal readonly int CompressionType;
    internal readonly int UnknownColourspace;
    internal readonly int IntellectualProperty;

    public ImageHeaderBox(IStreamCodec stream, int position)
        : base(stream, position)
    {
        byte[] data = new byte[14];
        zle.Write(zlh);
        zle.WriteBlock(data, 0, 14);
        Height = ByteReader.aixk(data, 0);
        Width = ByteReader.aixk(data, 4);
        ComponentCount = ReadUnsigned(data, 8, 2);
        BitsPerComponent = data[10];
        CompressionType = data[11];
        UnknownColourspace = data[12];
        IntellectualProperty = data[13];
    }

    public override string ToString()
    {
        return "[ImageHeaderBox height= " + Height + ", width= " + Width + ", nc= " + ComponentCount + ", bpc= " + BitsPerComponent + ", c= " + CompressionType + ", unkC= " + UnknownColourspace + ", ipr= " + IntellectualProperty + "]";
    }
}

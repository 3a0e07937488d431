using System.Text;

/// <summary>
/// The JP2 component mapping box ('cmap'): for each channel the codestream component it comes
/// from, whether it is used directly (0) or through a palette (1), and the palette column.
/// </summary>
internal sealed class ComponentMappingBox : ProfileBase
{
    private readonly int[] components;
    private readonly int[] mappingTypes;
    private readonly int[] columns;

    public ComponentMappingBox(IStreamCodec stream, int position)
        : base(stream, position)
    {
        int n = (boxEnd - zlh) / 4;
        byte[] data = new byte[4 * n];
        zle.Write(zlh);
        zle.WriteBlock(data, 0, data.Length);
        components = new int[n];
        mappingTypes = new int[n];
        columns = new int[n];
        for (int i = 0; i < n; i++)
        {
            components[i] = ReadUnsigned(data, 4 * i, 2);
            mappingTypes[i] = data[4 * i + 2];
            columns[i] = data[4 * i + 3];
        }
    }

    public override string ToString()
    {
        StringBuilder text = new StringBuilder("[ComponentMappingBox");
        for (int i = 0; i < components.Length; i++)
        {
            text.Append(" CMP=").Append(components[i]).Append(", MTYP=").Append(mappingTypes[i]).Append(", PCOL=").Append(columns[i]);
        }
        return text.Append(']').ToString();
    }
}

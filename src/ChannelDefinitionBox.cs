using System.Text;

/// <summary>
/// The JP2 channel definition box ('cdef'): for each channel its number, its type (colour,
/// opacity, premultiplied opacity) and the colour it belongs to (1-based; 0 the whole image).
/// </summary>
internal sealed class ChannelDefinitionBox : ProfileBase
{
    private readonly int[] channels;
    private readonly int[] types;
    private readonly int[] associations;

    public ChannelDefinitionBox(IStreamCodec stream, int position)
        : base(stream, position)
    {
        byte[] count = new byte[2];
        zle.Write(zlh);
        zle.WriteBlock(count, 0, 2);
        int n = ReadUnsigned(count, 0, 2);
        byte[] data = new byte[6 * n];
        zle.WriteBlock(data, 0, data.Length);
        channels = new int[n];
        types = new int[n];
        associations = new int[n];
        for (int i = 0; i < n; i++)
        {
            channels[i] = ReadUnsigned(data, 6 * i, 2);
            types[i] = ReadUnsigned(data, 6 * i + 2, 2);
            associations[i] = ReadUnsigned(data, 6 * i + 4, 2);
        }
    }

    /// <summary>
    /// The channel that holds colour association (1-based); a colour with no definition is in
    /// the channel of its own index.
    /// </summary>
    public int GetChannel(int association)
    {
        for (int i = 0; i < channels.Length; i++)
        {
            if (associations[i] == association)
            {
                return channels[i];
            }
        }
        return association - 1;
    }

    public override string ToString()
    {
        StringBuilder text = new StringBuilder("[ChannelDefinitionBox");
        for (int i = 0; i < channels.Length; i++)
        {
            text.Append(" Cn=").Append(channels[i]).Append(", Typ=").Append(types[i]).Append(", Asoc=").Append(associations[i]);
        }
        return text.Append(']').ToString();
    }
}

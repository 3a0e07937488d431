/// <summary>
/// A JPEG Huffman table as stored in the file: the number of codes of each length 1..16
/// (Bits[1..16]) and the symbols in code order.
/// </summary>
internal sealed class ContextModel
{
    internal readonly byte[] Bits = new byte[17];
    internal readonly byte[] Values = new byte[256];

    /// <summary>Whether the table was already written to the output.</summary>
    internal bool Sent;
}

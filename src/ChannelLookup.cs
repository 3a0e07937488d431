/// <summary>
/// Holds two BigNumber values and an integer depth that are fixed at construction, and passes the
/// private flag on to the HashAlgorithm base. The three getters return the stored values unchanged,
/// with no computation or validation of their own.
/// </summary>
internal class ChannelLookup : HashAlgorithm
{
    private readonly BigNumber firstTable;
    private readonly BigNumber secondTable;
    private readonly int bitDepth;

    public ChannelLookup(bool isPrivate, BigNumber first, BigNumber second, int depth) : base(isPrivate)
    {
        firstTable = first;
        secondTable = second;
        bitDepth = depth;
    }
    public BigNumber GetFirstTable()
    {
        BigNumber result = firstTable;
        return result;
    }
    public int GetBitDepth()
    {
        int result = bitDepth;
        return result;
    }
    public BigNumber GetSecondTable()
    {
        BigNumber result = secondTable;
        return result;
    }
}

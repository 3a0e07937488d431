/// <summary>
/// Wraps an inner filter node and forwards count, capacity and slice requests to it, letting a
/// subclass post-process each slice through Process. Create is the factory and always returns a
/// CipherTransform. A static three-by-four string table is exposed through GetLookupTable.
/// </summary>
internal abstract class TransformFilter : ComponentBase, IRangeMetricSet, IFrameSink, IMetricSet
{
    protected internal IFilterNode Inner;
    
    /// <summary>
    /// The first row has a null fourth entry, so readers of that row must allow for null.
    /// </summary>
    private static readonly string[][] lookupTable = new string[][]
    {
        new string[]
        {
            StringTable.GetString2(1267953961),
            StringTable.GetString2(1267954208),
            StringTable.GetString2(1267954651),
            (string)null,
        },
        new string[]
        {
            StringTable.GetString2(1267954102),
            StringTable.GetString2(1267956833),
            StringTable.GetString2(1267956760),
            StringTable.GetString2(1267957016),
        },
        new string[]
        {
            StringTable.GetString2(1267953729),
            StringTable.GetString2(1267957000),
            StringTable.GetString2(1267957443),
            StringTable.GetString2(1267957356),
        },
    };
    
    public TransformFilter(IFilterNode inner)
		: base(inner)
    {
        Inner = inner;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetCount()
    {
        // Inner is cast to IFrameSink here and in GetSlice, so an inner node without that
        // interface throws InvalidCastException.
        int count = ((IFrameSink)Inner).GetCount();
        return count;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetCapacity()
    {
        int capacity = Inner.GetCapacity();
        return capacity;
    }
    
    public static string[][] GetLookupTable()
    {
        // Returns the shared array itself, so a change made by one caller is seen by every other
        // caller.
        return lookupTable;
    }
    
    public virtual Block GetSlice(int offset, int length)
    {
        Block block = ((IFrameSink)Inner).GetSlice(offset, length);
        // The subclass's Process runs on the fetched block with the requested length before the
        // block is returned.
        Process(block, length);
        return block;
    }
    
    public abstract int GetSpan(int start, int length);
    
    public abstract bool IsRange(int start, int length);
    
    protected internal abstract void Process(Block block, int length);
    
    public abstract int GetSize(int index);
    
    public abstract Fragment2 ClampAll(int index, Fragment2 fragment);
    
    public abstract Fragment2 Clamp(int index, Fragment2 fragment);
    
    public static TransformFilter Create(IFilterNode inner, EncoderSpecs mode)
    {
        TransformFilter filter = new CipherTransform(inner, mode);
        return filter;
    }
    
    public abstract bool IsRangeValid(int start, int length);
}

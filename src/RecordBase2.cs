/// <summary>
/// A font resource of a PDF file: the font program used, the codes that text in it is written
/// with, and the objects that describe (and embed) it.
/// </summary>
internal abstract class RecordBase2 : GraphicsState
{
    private readonly FontMetrics source;
    private bool subset;

    protected RecordBase2(int objectNumber, FontMetrics source) : this(objectNumber, source, false)
    {
    }

    protected RecordBase2(int objectNumber, FontMetrics source, bool subset) : base(objectNumber)
    {
        this.source = source;
        this.subset = subset;
    }

    public FontMetrics GetSource()
    {
        return source;
    }

    /// <summary>True where only the glyphs used are embedded.</summary>
    public bool IsSubset()
    {
        return subset;
    }

    public void SetSubset(bool value)
    {
        subset = value;
    }

    /// <summary>
    /// The code text of the character is written with (and records that it is used).
    /// </summary>
    public abstract int RegisterIndex(int character);

    /// <summary>
    /// The bytes of a string operand showing the characters.
    /// </summary>
    public abstract byte[] EncodeIndices(int[] characters);
}

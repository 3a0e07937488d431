internal sealed partial class SolidFill : ElementBase
{
    /// <summary>
    /// Set once from the constructor's FillOrigin argument and only read back through GetFilter.
    /// </summary>
    private FillOrigin filter;

    internal SolidFill(Shape2 ordinal, FillOrigin keyPurpose) : base(ordinal)
    {
        this.filter = keyPurpose;
    }

    public FillOrigin GetFilter()
    {
        FillOrigin result = this.filter;
        return result;
    }

}

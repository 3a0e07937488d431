internal sealed class SolidFill : ElementBase
{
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

    internal override void Emit(Canvas builder, Matrix2D outer, bool isExplicit)
    {
        var geometry = new GeometryCollection(this.kol, this.kom);
        var filter = this.filter;
        // Geometry is rendered only when dbf.aavp accepts this fill origin for it. Otherwise
        // nothing is emitted.
        if (dbf.aavp(filter, geometry))
        {
            geometry.Render(builder, outer, isExplicit);
        }
    }
}

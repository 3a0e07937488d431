/// <summary>
/// Drawing of the preset shape (for the PDF and picture writers).
/// </summary>
internal sealed partial class SolidFill
{
    internal override void Render(Canvas builder, Matrix2D outer, bool isExplicit)
    {
        var geometry = new GeometryCollection(this.kol, this.kom);
        var filter = this.filter;
        // Geometry is rendered only when PresetShapeOutlines.aavp accepts this fill origin for it. Otherwise
        // nothing is emitted.
        if (PresetShapeOutlines.aavp(filter, geometry))
        {
            geometry.Render(builder, outer, isExplicit);
        }
    }
}

/// <summary>
/// A data holder for two layout rectangles, a Point3 grid and a visibility flag.
/// </summary>
internal sealed class RegionData
{
    public LayoutRect First;

    public LayoutRect Second;

    public Point3[][] Grid;

    public FlagValue Visibility;
}

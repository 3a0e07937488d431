/// <summary>
/// Converts lengths between units (a pixel is 1/96 inch).
/// </summary>
internal static class UnitConverter
{
    /// <summary>
    /// Points in one of the unit.
    /// </summary>
    private static double PointsPer(UnitKind unit)
    {
        switch (unit)
        {
            case UnitKind.Inch:
                return 72d;
            case UnitKind.Millimeter:
                return 72d / 25.4d;
            case UnitKind.Centimeter:
                return 72d / 2.54d;
            case UnitKind.Pixel:
                return 0.75d;
            case UnitKind.Didot:
                return 1.0657d;
            case UnitKind.Twip:
                return 1d / 20d;
            case UnitKind.Emu:
                return 1d / 12700d;
            default:
                return 1d;
        }
    }

    /// <summary>
    /// The length in points.
    /// </summary>
    public static double adwy(double value, UnitKind unit)
    {
        return value * PointsPer(unit);
    }

    /// <summary>
    /// The length in another unit.
    /// </summary>
    public static double Convert(double value, UnitKind from, UnitKind to)
    {
        return value * PointsPer(from) / PointsPer(to);
    }

    /// <summary>
    /// A length in points, in the unit.
    /// </summary>
    public static double FromPoints(double value, UnitKind unit)
    {
        return value / PointsPer(unit);
    }
}

/// <summary>
/// A preferred width of a table or a cell: a value and its unit.
/// </summary>
internal struct CellSize : System.IEquatable<CellSize>
{
    private readonly double value;
    private readonly DimensionUnit unit;

    public CellSize(double value, DimensionUnit unit)
    {
        this.value = value;
        this.unit = unit;
    }

    public double GetValue()
    {
        return value;
    }

    public DimensionUnit GetUnit()
    {
        return unit;
    }

    public bool Equals(CellSize other)
    {
        return value == other.value && unit == other.unit;
    }

    public override bool Equals(object obj)
    {
        return obj is CellSize && Equals((CellSize)obj);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode() ^ (int)unit;
    }
}

/// <summary>
/// Stores four double edge values, set once in the constructor and exposed through getters. Kind
/// always reports ValueKind.Arc.
/// </summary>
internal sealed class Thickness : Child
{
    internal Thickness(double left, double top, double right, double bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public double GetLeft()
    {
        double value = this.left;
        return value;
    }

    public double GetBottom()
    {
        double value = this.bottom;
        return value;
    }

    public double GetTop()
    {
        double value = this.top;
        return value;
    }

    public double GetRight()
    {
        double value = this.right;
        return value;
    }

    public override ValueKind Kind()
    {
        return ValueKind.Arc;
    }

    internal override Child Clone()
    {
        // Passes the values in constructor order (left, top, right, bottom), which differs from
        // the field declaration order.
        Child result = new Thickness(this.GetLeft(), this.GetTop(), this.GetRight(), this.GetBottom());
        return result;
    }

    private double left;

    private double bottom;

    private double top;

    private double right;
}

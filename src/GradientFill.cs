/// <summary>
/// A fill of one colour: what outlines and shapes filled with a colour hold (BrushInfo.hje(Color2)
/// puts one in the holder), and what the writers paint with.
/// </summary>
internal sealed class GradientFill : BrushInfo
{
    internal GradientFill(Shape owner) : base(owner)
    {
    }

    public void SetColor(Color2 value)
    {
        hje(value);
    }

    internal override BrushInfo __n0d6518fb510ff3b012c20d58(Shape newOwner)
    {
        GradientFill copy = new GradientFill(newOwner);
        if (IsNone())
        {
            copy.hje();
        }
        else
        {
            copy.hje(GetColor());
        }
        return copy;
    }
}

/// <summary>
/// A rectangle given by its upper-left corner and its size.
/// </summary>
internal class RectangleBase
{
    public int x;
    public int y;
    public int width;
    public int height;

    public RectangleBase()
    {
    }

    public RectangleBase(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public override string ToString()
    {
        return "(" + x + "," + y + "," + width + "," + height + ")";
    }
}

/// <summary>
/// Holds a float scale and integer X/Y offsets, all zero unless passed to the three-argument
/// constructor.
/// </summary>
internal sealed class SizeInfo
{
    public float Scale;
    public int OffsetX;
    public int OffsetY;

    public SizeInfo()
    {
        this.Scale = 0.0f;
        this.OffsetX = 0;
        this.OffsetY = 0;
    }

    public SizeInfo(float scale, int offsetX, int offsetY)
    {
        this.Scale = scale;
        this.OffsetX = offsetX;
        this.OffsetY = offsetY;
    }
}

/*
 * Rectangle from RectangleBase that carries an extra offsetX and offsetY; ToString appends both to
 * the base text, and the parameterless constructor leaves them at 0.
 */
using System.Security.Cryptography;
using System.Windows.Media.Effects;

internal sealed class OffsetBox : RectangleBase
{
    public int offsetX;
    public int offsetY;

    public OffsetBox(int x, int y, int width, int height, int offsetX, int offsetY) : base(x, y, width, height)
    {
        this.offsetX = offsetX;
        this.offsetY = offsetY;
    }

    public OffsetBox()
    {
    }

    public override string ToString()
    {
        return base.ToString() + StringTable.GetString2(1267914936) + this.offsetX.ToString() + StringTable.GetString2(1267914922) + this.offsetY.ToString();
    }
}

/// <summary>
/// Exposes the device's color as a System.Drawing.Color, converting to and from the packed ARGB
/// value that the device's IColorSource interface reads and writes.
/// </summary>
internal sealed class ColorBinding : ElementAdapter, IShape, ElementBase3
{
    public ColorBinding(Device device, ElementHost host) : base(device, host)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Color BackColor()
    {
        // Casting to int keeps the value's low 32 bits, which FromArgb reads as alpha, red, green
        // and blue.
        int argb = (int)((IColorSource)(object)device).adzw();
        System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);
        return color;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetColor(System.Drawing.Color color)
    {
        // ToArgb's int is sign-extended, so opaque white, -1, becomes 0xFFFFFFFFFFFFFFFF.
        ulong argb = (ulong)color.ToArgb();
        ((IColorSource)(object)device).adzw(argb);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool HasColor()
    {
        bool hasColor = ((IColorSource)(object)device).alty();
        return hasColor;
    }
    public void ResetColor()
    {
        ((IColorSource)(object)device).altz();
    }
}

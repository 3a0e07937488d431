using System.Drawing;

/// <summary>
/// A colour that a shape keeps as one of its properties ([MS-ODRAW] OfficeArtCOLORREF: red, green,
/// blue in the low bytes; flag 0x08000000 marks a palette index, which the low bytes then hold).
/// Without a shape it holds nothing.
/// </summary>
internal sealed class ChannelRegister : Channel
{
    private const uint PaletteIndex = 0x08000000;

    private readonly Device device;

    private readonly ushort property;

    public ChannelRegister(Device device, int property)
    {
        this.device = device;
        this.property = (ushort)property;
    }

    /// <summary>The colour as the property holds it (0 when the shape has none).</summary>
    public uint Value
    {
        get { return device == null ? 0u : device.GetProperties().GetProperty(property); }
        set
        {
            if (device != null)
            {
                device.GetProperties().SetProperty(property, value);
            }
        }
    }

    /// <summary>Sets the colour to an entry of the workbook's palette.</summary>
    public void SetBorderIndex(int index)
    {
        Value = PaletteIndex | (uint)(index & 0xFFFF);
    }

    public void SetBorderColor(Color color)
    {
        Value = (uint)(color.R | color.G << 8 | color.B << 16);
    }
}

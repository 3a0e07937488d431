/// <summary>
/// A shape's fill (Behavior) kept in its properties: the fill colour (0x181), the background colour
/// (0x183) and whether it is filled (bit 4 of the fill flags 0x1BF, with its use bit 0x100000).
/// </summary>
internal sealed class DragBehavior : Behavior
{
    private readonly Device device;

    private ChannelRegister foreground;

    public DragBehavior(Device device)
    {
        this.device = device;
    }

    public void SetValue(Channel color)
    {
        GetValue().Value = Read(color);
    }

    public Channel GetValue()
    {
        if (foreground == null)
        {
            foreground = new ChannelRegister(device, 0x181);
        }
        return foreground;
    }

    public void SetItem(Channel color)
    {
        new ChannelRegister(device, 0x183).Value = Read(color);
    }

    public void SetFlag(bool filled)
    {
        if (device == null)
        {
            return;
        }
        uint flags = device.GetProperties().GetProperty(0x1BF) | 0x100000;
        device.GetProperties().SetProperty(0x1BF, filled ? flags | 0x10 : flags & ~0x10u);
    }

    private static uint Read(Channel color)
    {
        return color == null ? 0u : color.Value;
    }
}

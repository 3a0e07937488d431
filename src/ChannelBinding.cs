/// <summary>
/// Exposes typed settings stored as numbered entries in a Device's property store: two channel
/// registers, a display mode, an enabled bit, a width and a page format. Apart from the two channel
/// accessors, every getter returns a default (None, false or a 0.75 width) when no device is
/// attached, and every setter then does nothing. Values are read and written through GetProperties
/// on each access, so only the two registers are kept between calls. The explicit ChannelBase
/// members forward to these properties.
/// </summary>
internal sealed class ChannelBinding : ChannelBase
{
    /// <summary>
    /// May be null; each non-channel accessor checks it before touching the property store.
    /// </summary>
    private Device device;

    private ChannelRegister primaryChannel;

    private ChannelRegister secondaryChannel;

    public ChannelBinding(Device device)
        : base()
    {
        this.device = device;
        this.primaryChannel = null;
        this.secondaryChannel = null;
    }

    public Channel PrimaryChannel
    {
        get
        {
            if (this.primaryChannel == null)
            {
                // Created on first read and then reused, so later writes through the setter reach
                // this same register bound to entry 448.
                this.primaryChannel = new ChannelRegister(this.device, 448);
            }

            return this.primaryChannel;
        }
        set
        {
            // Copies the incoming Value into this binding's own register instead of adopting the
            // caller's object; value must be non-null.
            this.PrimaryChannel.Value = value.Value;
        }
    }

    public Channel SecondaryChannel
    {
        get
        {
            if (this.secondaryChannel == null)
            {
                this.secondaryChannel = new ChannelRegister(this.device, 450);
            }

            return this.secondaryChannel;
        }
        set
        {
            this.SecondaryChannel.Value = value.Value;
        }
    }

    public DisplayMode Mode
    {
        get
        {
            if (this.device == null)
            {
                return DisplayMode.None;
            }

            // A missing entry reads as None rather than being fetched.
            if (!this.device.GetProperties().HasProperty((ushort)461))
            {
                return DisplayMode.None;
            }

            // The stored uint is cast through int to the enum, the reverse of the setter's
            // conversion.
            return (DisplayMode)(int)this.device.GetProperties().GetProperty((ushort)461);
        }
        set
        {
            if (this.device != null)
            {
                this.device.GetProperties().SetProperty((ushort)461, (uint)(int)value);
            }
        }
    }

    public bool Enabled
    {
        get
        {
            if (this.device == null)
            {
                return false;
            }

            // Only the bit with value 8 in entry 511 decides the result; other bits are ignored.
            return (this.device.GetProperties().GetProperty((ushort)511) & 8u) != 0u;
        }
        set
        {
            if (this.device == null)
            {
                return;
            }

            // Base used when entry 511 is absent. For example, enabling on such a device writes
            // 524288 | 8 = 524296.
            int flags = 524288;
            if (this.device.GetProperties().HasProperty((ushort)511))
            {
                // Starting from the stored value keeps every other bit intact while bit 8 is
                // toggled.
                flags = (int)this.device.GetProperties().GetProperty((ushort)511);
            }

            if (value)
            {
                flags |= 8;
            }
            else
            {
                // -9 is the complement of 8, so this clears only that bit.
                flags &= -9;
            }

            this.device.GetProperties().SetProperty((ushort)511, (uint)flags);
        }
    }

    public double Width
    {
        get
        {
            // Default used when there is no device or entry 459 is missing; 9525 / 12700 gives
            // 0.75.
            uint width = 9525u;
            if (this.device != null)
            {
                if (this.device.GetProperties().HasProperty((ushort)459))
                {
                    width = this.device.GetProperties().GetProperty((ushort)459);
                }
            }

            return width / 12700d;
        }
        set
        {
            if (this.device == null)
            {
                return;
            }

            // Values outside 0 to 1584 are dropped without any error.
            if (value < 0d || value > 1584d)
            {
                return;
            }

            // Floor keeps only whole units. For example, 1.5 stores 19050, so reading back can
            // lose fractions smaller than 1/12700.
            uint width = (uint)System.Math.Floor(value * 12700d);
            this.device.GetProperties().SetProperty((ushort)459, width);
        }
    }

    public PageFormat Format
    {
        get
        {
            if (this.device == null)
            {
                return PageFormat.None;
            }

            uint format = this.device.GetProperties().GetProperty((ushort)462);
            // Entry 462 holding 2 is reported as 61442 only when entry 471 exists and is zero; 2
            // alone reads as 2.
            if (format == 2u)
            {
                if (this.device.GetProperties().HasProperty((ushort)471))
                {
                    if (this.device.GetProperties().GetProperty((ushort)471) == 0u)
                    {
                        format = 61442u;
                    }
                }
            }

            return (PageFormat)(int)format;
        }
        set
        {
            if (this.device == null)
            {
                return;
            }

            if (value == PageFormat.Dash)
            {
                // Removing 471 makes the getter report plain 2.
                this.device.GetProperties().RemoveProperty((ushort)471);
                this.device.GetProperties().SetProperty((ushort)462, 2u);
            }
            else if (value == PageFormat.DashAlternate)
            {
                // This pairing of 471 = 0 with 462 = 2 is what the getter turns into 61442.
                this.device.GetProperties().SetProperty((ushort)471, 0u);
                this.device.GetProperties().SetProperty((ushort)462, 2u);
            }
            else
            {
                // Removing 471 here stops a leftover marker from changing how a later 2 is read
                // back.
                this.device.GetProperties().RemoveProperty((ushort)471);
                this.device.GetProperties().SetProperty((ushort)462, (uint)(int)value);
            }
        }
    }

    // The line contract's members set the properties above: the colour, the background colour,
    // the compound style, whether there is a line, its width and its dashing.
    void ChannelBase.SetValue(Channel color) { PrimaryChannel = color; }

    /// <summary>
    /// Returns the lazily created primary register, creating it if needed.
    /// </summary>
    Channel ChannelBase.GetValue() { return PrimaryChannel; }

    void ChannelBase.SetItem(Channel color) { SecondaryChannel = color; }

    void ChannelBase.SetSource(DisplayMode mode) { Mode = mode; }

    void ChannelBase.SetFlag(bool enabled) { Enabled = enabled; }

    void ChannelBase.SetNumber(double width) { Width = width; }

    void ChannelBase.SetExtra(PageFormat format) { Format = format; }
}

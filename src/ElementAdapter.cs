/// <summary>
/// Presents a Device and an ElementHost as one element. Height and Width pass straight through to
/// the device. IsActive maps its getter to kcq and its setter to kcp, and SetVisible goes through
/// IsActive. Channel and InputBehavior are created on their first read, each bound to the same
/// device, and the same instance is returned afterwards. NotifyHost hands this adapter to the
/// host's pfc.
/// </summary>
internal class ElementAdapter : ElementBase3
{
    public ElementAdapter(Device device, ElementHost host)
    {
        this.device = device;
        this.host = host;
    }

    internal Device GetDevice()
    {
        Device current = this.device;
        return current;
    }

    public double Height
    {
        get
        {
            double result = this.device.Height;
            return result;
        }
        set
        {
            this.device.Height = value;
        }
    }

    public double Width
    {
        get
        {
            double result = this.device.Width;
            return result;
        }
        set
        {
            this.device.Width = value;
        }
    }

    public void NotifyHost()
    {
        this.host.pfc(this);
    }

    public ChannelBase Channel
    {
        get
        {
            bool flag = this.channel == null;
            if (flag)
            {
                this.channel = new ChannelBinding(this.device);
            }
            ChannelBase result = this.channel;
            return result;
        }
    }

    public Behavior InputBehavior
    {
        get
        {
            bool flag = this.behavior == null;
            if (flag)
            {
                this.behavior = new DragBehavior(this.device);
            }
            Behavior result = this.behavior;
            return result;
        }
    }

    public bool IsActive
    {
        get
        {
            bool result = this.device.kcq();
            return result;
        }
        set
        {
            this.device.kcp(value);
        }
    }

    /// <summary>Shows or hides the shape (IsActive).</summary>
    public void SetVisible(bool visible)
    {
        this.IsActive = visible;
    }

    internal Device device;

    private ElementHost host;

    private ChannelBinding channel;

    private DragBehavior behavior;
}

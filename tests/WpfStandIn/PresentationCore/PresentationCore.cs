// Stand-in for WPF's PresentationCore, for the test run under Mono only (Mono has no WPF): the
// types that the tested classes' fields and members name, and nothing that draws.
namespace System.Windows
{
    public enum Visibility { Visible = 0, Hidden = 1, Collapsed = 2 }
    public enum FlowDirection { LeftToRight = 0, RightToLeft = 1 }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource
    {
        public virtual int PixelWidth { get { return 0; } }
        public virtual int PixelHeight { get { return 0; } }
    }
}

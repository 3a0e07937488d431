// Stand-in for WPF's PresentationFramework, for the test run under Mono only (Mono has no WPF):
// the window and control types that the tested classes' fields name, empty.
namespace System.Windows
{
    public class Application { }
    public class Window { }
}

namespace System.Windows.Controls
{
    public class Border { }
    public class Button { }
    public class CheckBox { }
    public class ComboBox { }
    public class Label { }
    public class ListBox { }
    public class RadioButton { }
    public class StackPanel { }
    public class TabControl { }
    public class TextBlock { }
    public class TextBox { }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

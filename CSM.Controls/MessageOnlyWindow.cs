using System.Windows;
using System.Windows.Interop;

namespace CSM.Controls
{
    /// <summary>
    /// A window that is laid out and rendered but never seen: it is shown off-screen, without a
    /// taskbar button or activation, so that views can be exported off-screen.
    /// </summary>
    public class MessageOnlyWindow : Window
    {
        public MessageOnlyWindow()
        {
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            ShowActivated = false;
            AllowsTransparency = true;
            Opacity = 0;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = -32000;
            Top = -32000;
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}

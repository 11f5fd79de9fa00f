// Stand-in for Avalonia.Win32.Interoperability.WinFormsAvaloniaControlHost (not served by any
// registry): a WinForms control that shows an Avalonia control. The real one embeds an Avalonia
// top level in the control's window handle, which needs Win32. This one only holds Content, so
// that code hosting the editor compiles and its view model runs; it draws nothing.
using System.Windows.Forms;

namespace Avalonia.Win32.Interoperability
{
    public class WinFormsAvaloniaControlHost : Control
    {
        /// <summary>
        /// The Avalonia control shown in this WinForms control.
        /// </summary>
        public Avalonia.Controls.Control Content { get; set; }
    }
}

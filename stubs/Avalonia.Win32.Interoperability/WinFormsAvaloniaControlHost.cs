// Stand-in for Avalonia.Win32.Interoperability.WinFormsAvaloniaControlHost (not served by any
// registry): a WinForms control that shows an Avalonia control. The real one embeds an Avalonia
// top level in the control's window handle, which needs Win32. This one shows its Content in an
// Avalonia window of its own, over the control and of its size, while the control is shown, and
// closes that window with the control.
using System;
using System.Windows.Forms;
using Avalonia.Controls;

namespace Avalonia.Win32.Interoperability
{
    public class WinFormsAvaloniaControlHost : System.Windows.Forms.Control
    {
        private Avalonia.Controls.Control _content;
        private Window _window;

        /// <summary>
        /// The Avalonia control shown in this WinForms control.
        /// </summary>
        public Avalonia.Controls.Control Content
        {
            get { return _content; }
            set
            {
                _content = value;
                if (_window != null)
                    _window.Content = value;
                UpdateWindow();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            UpdateWindow();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            UpdateWindow();
        }

        private void UpdateWindow()
        {
            bool shown = IsHandleCreated && Visible && !Disposing && _content != null;
            if (shown && _window == null)
            {
                var position = PointToScreen(System.Drawing.Point.Empty);
                _window = new Window
                {
                    Title = FindForm()?.Text ?? Text,
                    Content = _content,
                    Width = Width,
                    Height = Height,
                    Position = new PixelPoint(position.X, position.Y),
                };
                _window.Show();
                // Raised once the form it stands over is shown too.
                var window = _window;
                BeginInvoke(new Action(window.Activate));
            }
            else if (!shown && _window != null)
            {
                _window.Content = null;
                _window.Close();
                _window = null;
            }
        }
    }
}

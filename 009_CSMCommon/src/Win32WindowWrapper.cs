/*
 * Adapts a WPF Window, or the window hosting a given element, to the Windows Forms IWin32Window
 * interface by capturing its native handle.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using JetBrains.Annotations;

namespace CSM.Common
{
    public class Win32WindowWrapper : System.Windows.Forms.IWin32Window
    {
        public Win32WindowWrapper([NotNull] Window window)
        {
            var windowInteropHelper = new WindowInteropHelper(window);
            // The handle is read only once, here. WindowInteropHelper reports IntPtr.Zero for a
            // window whose native window has not been created yet.
            Handle = windowInteropHelper.Handle;
        }

        /// <summary>
        /// object sender should be Element or Window
        /// </summary>
        public Win32WindowWrapper([NotNull] object sender)
            : this(GetWindow(sender))
        {
        }

        public IntPtr Handle { get; private set; }

        private static Window GetWindow(object sender)
        {
            var window = sender as Window;
            if (window != null)
                return window;

            var dependencyObject = sender as DependencyObject;
            if (dependencyObject == null)
                throw new ArgumentException();

            // This returns null when the element is not hosted in a Window.
            return Window.GetWindow(dependencyObject);
        }
    }
}

using System.Linq;
using System.Windows;

namespace CSM.Controls
{
    /// <summary>Message boxes owned by a window, or by the window that shows a view-model.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(object owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(object owner, string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            var window = FindWindow(owner);
            return window != null
                ? System.Windows.MessageBox.Show(window, text, caption, button, image)
                : System.Windows.MessageBox.Show(text, caption, button, image);
        }

        internal static Window FindWindow(object owner)
        {
            if (owner is DependencyObject element)
                return element as Window ?? Window.GetWindow(element);

            // A view-model owns the window that shows it, found by data context.
            return System.Windows.Application.Current?.Windows.OfType<Window>()
                .FirstOrDefault(w => ReferenceEquals(w.DataContext, owner));
        }
    }
}

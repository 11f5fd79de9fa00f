using System.ComponentModel;
using System.Windows;

namespace PRW.Controls
{
    /// <summary>A modal window that shows a view over its view-model and closes with the view-model's DialogResult.</summary>
    public class Dialog : Window
    {
        public Dialog(Window owner, FrameworkElement view, object viewModel)
        {
            Owner = owner;
            WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Content = view;
            DataContext = viewModel;
            SetBinding(TitleProperty, nameof(DialogViewModel.Title));
            if (viewModel is DialogViewModel dialogViewModel)
                CloseWith(this, dialogViewModel);
        }

        /// <summary>Closes the window once the view-model gets a DialogResult.</summary>
        public static void CloseWith(Window window, DialogViewModel viewModel)
        {
            PropertyChangedEventHandler handler = null;
            handler = (sender, e) =>
            {
                if (e.PropertyName != nameof(DialogViewModel.DialogResult) || viewModel.DialogResult == null)
                    return;
                viewModel.PropertyChanged -= handler;
                window.DialogResult = viewModel.DialogResult;
            };
            viewModel.PropertyChanged += handler;
        }
    }
}

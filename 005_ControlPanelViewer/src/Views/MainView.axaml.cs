/*
 * Code-behind that only loads the XAML-defined content of the main view.
 */
using Avalonia.Controls;

namespace ControlPanelViewer.Views;

public partial class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();
    }
}

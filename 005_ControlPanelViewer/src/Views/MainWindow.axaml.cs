/*
 * Code-behind for the main window, which only loads its XAML-defined content.
 */
using Avalonia.Controls;

namespace ControlPanelViewer.Views;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }
}

using Avalonia.Controls;

namespace ControlPanelEditor.Views;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }
}

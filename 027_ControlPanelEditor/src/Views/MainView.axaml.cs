using Avalonia.Controls;

namespace ControlPanelEditor.Views;

/// <summary>
/// The whole editor, shown in MainWindow or hosted in another application (039).
/// </summary>
public partial class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();
    }
}

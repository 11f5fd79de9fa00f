using Avalonia.Controls;

namespace ControlPanel.Common;

/// <summary>
/// Body of a tile that has no item to show (EmptyTileViewControlData).
/// </summary>
public partial class EmptyTileViewControl : UserControl
{
    public EmptyTileViewControl()
    {
        InitializeComponent();
    }
}

/*
 * Avalonia user control whose constructor just loads its XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace ControlPanelViewer.Views;

public partial class ItemsView : UserControl
{
    public ItemsView()
    {
        // Builds the child controls from the paired markup file.
        InitializeComponent();
    }
}

/*
 * Code-behind for an Avalonia user control whose layout is defined in markup.
 */
using Avalonia.Controls;
using ControlPanelEditor.ViewModels;

namespace ControlPanelEditor.Views;

public partial class ItemsEditorView
    : UserControl
{
    // Avalonia view
    public ItemsEditorView()
    {
        // Loads the markup-defined child controls.
        InitializeComponent();
    }
}

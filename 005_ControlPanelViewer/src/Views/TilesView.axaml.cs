/*
 * Whenever the control resizes, pushes its own size, minus the tile border thickness, into a bound
 * TilesViewModel, so the tile layout follows the view.
 */
using System;
using Avalonia.Controls;
using ControlPanelViewer.ViewModels;

namespace ControlPanelViewer.Views;

public partial class TilesView : UserControl
{
    public TilesView()
    {
        InitializeComponent();
        SizeChanged += OnSizeChanged;
    }

    private TilesViewModel? ViewModel => DataContext as TilesViewModel;

    private void OnSizeChanged(object? sender, SizeChangedEventArgs e)
    {
        if (ViewModel == null)
            return;
        
        // Clamped at 0, so a control smaller than the border never produces a negative size.
        ViewModel.Width = Math.Max(e.NewSize.Width - ControlPanel.Common.ViewItems.TileViewItem.BorderThicknessSize, 0);
        ViewModel.Height = Math.Max(e.NewSize.Height - ControlPanel.Common.ViewItems.TileViewItem.BorderThicknessSize, 0);
    }
}

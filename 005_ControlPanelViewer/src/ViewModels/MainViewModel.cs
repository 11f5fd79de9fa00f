/*
 * Keeps one items-mode and one tiles-mode view model for its whole lifetime and exposes the one
 * chosen by the current mode as CurrentModeViewModel. Setting ControlPanelMode swaps which
 * instance is exposed. The tile grid settings pass straight through to the tiles view model, even
 * while items mode is shown, so they are kept when the mode switches. Dispose releases both child
 * view models.
 */
using System;
using ControlPanel.Common;
using ControlPanel.Common.ViewModels;
using ReactiveUI;

namespace ControlPanelViewer.ViewModels;

public class MainViewModel  : ViewModelBase, IDisposable
{
    private readonly ItemsViewModel _itemsViewModel;
    private readonly TilesViewModel _tilesViewModel;

    private ViewItemsViewModelBase _currentModeViewModel;
    private ControlPanelModeType _controlPanelMode;

    public MainViewModel()
    {
        _itemsViewModel = new ItemsViewModel();
        _tilesViewModel = new TilesViewModel();
        _controlPanelMode = ControlPanelModeType.ItemsView;
        _currentModeViewModel = _itemsViewModel;
    }

    public void Dispose()
    {
        _itemsViewModel.Dispose();
        _tilesViewModel.Dispose();
    }
    
    public ControlPanelModeType ControlPanelMode
    {
        get => _controlPanelMode;
        set
        {
            // An unchanged mode returns early, so the current view model is not reassigned.
            if (_controlPanelMode == value) 
                return;
            
            _controlPanelMode = value;

            // Any mode other than ItemsView selects the tiles view model.
            if (_controlPanelMode == ControlPanelModeType.ItemsView)
            {
                CurrentModeViewModel = _itemsViewModel;
            }
            else
            {
                CurrentModeViewModel = _tilesViewModel;
            }
        }
    }

    public ViewItemsViewModelBase CurrentModeViewModel
    {
        get => _currentModeViewModel;
        // RaiseAndSetIfChanged raises a change notification only when the reference differs, so
        // bound views swap their content only on a real mode switch.
        set => this.RaiseAndSetIfChanged(ref _currentModeViewModel, value);
    }

    /// <summary>
    /// Forwarded to the tiles view model, whose setter recomputes the tile layout when the value
    /// changes.
    /// </summary>
    public int TilesGridWidth
    {
        get => _tilesViewModel.GridWidth;
        set => _tilesViewModel.GridWidth = value;
    }

    public int TilesGridHeight
    {
        get => _tilesViewModel.GridHeight;
        set => _tilesViewModel.GridHeight = value;
    }

    public bool ShouldKeepTilesAspectRatio
    {
        get => _tilesViewModel.ShouldKeepAspectRatio;
        set => _tilesViewModel.ShouldKeepAspectRatio = value;
    }
}

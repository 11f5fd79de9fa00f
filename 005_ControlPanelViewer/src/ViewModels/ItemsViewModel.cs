/*
 * Items-mode view model whose Dispose releases nothing and which adds no members to its base
 * class.
 */
using System;
using ControlPanel.Common.ViewModels;

namespace ControlPanelViewer.ViewModels;

public class ItemsViewModel : ViewItemsViewModelBase, IDisposable
{
    public void Dispose()
    {
    }
}

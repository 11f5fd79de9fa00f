/*
 * Extends ViewItemsViewModelBase with two abstract operations each editor must implement:
 * selecting one view item and removing the selected ones.
 */
using ControlPanel.Common.ViewItems;
using ControlPanel.Common.ViewModels;
using ControlPanelEditorIntegration.Data;

namespace ControlPanelEditor.ViewModels
{
    public abstract class ItemsEditorViewModelBase : ViewItemsViewModelBase
    {
        public abstract void SetSelectedViewItem(ViewItemBase selectedViewItem);
        public abstract void RemoveSelectedViewItems();
    }
}

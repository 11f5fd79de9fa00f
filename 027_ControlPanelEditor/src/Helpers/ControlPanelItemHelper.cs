using ControlPanel.Common.Items;
using ControlPanelEditorIntegration.Data;
using ControlPanels.Managed;

namespace ControlPanelEditor.Helpers
{
    public static class ControlPanelItemHelper
    {
        /// <summary>
        /// The panel item that shows a host item of the given kind; null for a null item. The host
        /// names an item by resource and item id only, so the numeric id is 0.
        /// </summary>
        public static ControlPanelItemBase CreateNewControlPanelItem(ControlPanelItem item)
        {
            if (item == null)
            {
                return null;
            }

            ControlPanelItemBase controlPanelItem = item.Type switch
            {
                ItemType.Button => new ControlPanelButtonItem(item.ResourceId, 0, item.Id),
                ItemType.Switch => new ControlPanelSwitchItem(item.ResourceId, 0, item.Id),
                _ => new ControlPanelTextItem(item.ResourceId, 0, item.Id),
            };
            controlPanelItem.Title = item.Title;
            return controlPanelItem;
        }
    }
}

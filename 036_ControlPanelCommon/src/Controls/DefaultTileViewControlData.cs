using ControlPanel.Common.Items;
using ControlPanel.Common.ViewItems;

namespace ControlPanel.Common.Controls;

/// <summary>
/// Tile data for a tile that shows its first item's value (DefaultTileViewControl).
/// </summary>
public class DefaultTileViewControlData : TileViewControlData
{
    public DefaultTileViewControlData(TileViewItem viewItem)
    {
        ViewItem = viewItem;
        Item = viewItem.Item;
    }

    public TileViewItem ViewItem { get; set; }

    public ControlPanelItemBase Item { get; set; }
}

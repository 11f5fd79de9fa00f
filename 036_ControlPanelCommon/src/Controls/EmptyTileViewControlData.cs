/*
 * Tile-view data entry that only carries a settable TileViewItem, supplied through its
 * constructor.
 */
using ControlPanel.Common.ViewItems;

namespace ControlPanel.Common.Controls;

public class EmptyTileViewControlData : TileViewControlData
{
    public EmptyTileViewControlData(TileViewItem viewItem)
    {
        ViewItem = viewItem;
    }
    public TileViewItem ViewItem { get; set; }
}

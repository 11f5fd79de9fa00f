/*
 * Empty base type for tile-view data; EmptyTileViewControlData derives from it.
 */
namespace ControlPanel.Common.Controls
{
    public class TileViewControlData
    {
    }
}

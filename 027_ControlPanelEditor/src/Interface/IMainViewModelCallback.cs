using ControlPanel.Common;
using ControlPanel.Common.ViewItems;

namespace ControlPanelEditor.Interface
{
    /// <summary>
    /// What the list, tiles and properties view models call back on the editor's MainViewModel.
    /// </summary>
    public interface IMainViewModelCallback
    {
        ControlPanelModeType CurrentMode { get; set; }

        void OnListViewItemsChanged();

        void OnTilesViewItemsChanged();

        void OnSelectedItemChanged(ViewItemBase selectedViewItem);

        void OnSelectedTileChanged(TileViewItem selectedTile);

        void OnSelectedControlPanelItemChanged(ViewItemBase selectedViewItem);

        void OnControlPanelModeChanged(ControlPanelModeType mode);

        void OnGridSizeChanged(int gridWidth, int gridHeight);

        void OnItemDataChanged(ViewItemBase viewItem);

        void OnDataChanged();

        bool ChangeGridWidth(int value);

        bool ChangeGridHeight(int value);

        bool SetSelectedTilePosition(int x, int y, int w, int h);

        int MoveSelectedTileHorizontal(int value);

        int MoveSelectedTileVertical(int value);

        void SetMaintainAspectRatio(bool flag);
    }
}

namespace ControlPanel.Common.Serialization;

/// <summary>
/// Layout of a control panel as the editor saves it (JSON): the mode it is shown in, the list
/// view's entries and the tile grid with its tiles. Entries name their items by item id.
/// </summary>
public class ControlPanelSettings
{
    public ControlPanelModeType ViewMode { get; set; }

    public ItemsViewSettings ItemsViewSettings { get; set; } = new ItemsViewSettings();

    public TilesViewSettings TilesViewSettings { get; set; } = new TilesViewSettings();
}

public class ItemsViewSettings
{
    public ListViewItemSettings[] ListViewItems { get; set; } = new ListViewItemSettings[0];
}

public class TilesViewSettings
{
    public TileViewItemSettings[] TileViewItems { get; set; } = new TileViewItemSettings[0];

    public int GridWidth { get; set; }

    public int GridHeight { get; set; }

    public bool ShouldKeepAspectRatio { get; set; }
}

public class ListViewItemSettings
{
    public string Title { get; set; }

    public ViewItemType Type { get; set; }

    public string Icon { get; set; }

    public string[] Items { get; set; } = new string[0];
}

public class TileViewItemSettings : ListViewItemSettings
{
    public int X { get; set; }

    public int Y { get; set; }

    public int TileWidth { get; set; }

    public int TileHeight { get; set; }
}

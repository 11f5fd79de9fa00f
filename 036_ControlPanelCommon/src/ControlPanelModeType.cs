namespace ControlPanel.Common;

/// <summary>
/// How a control panel is shown: as a grid of tiles or as a list of items. The parts were written
/// against different versions of this enum, so each older name stands for one of the two modes.
/// </summary>
public enum ControlPanelModeType
{
    Tiles = 0,
    List = 1,

    // Tile grid: viewer (005) and WPF host (002).
    Standby = Tiles,
    ContinuousGridView = Tiles,

    // List: viewer (005), saved settings (027), WPF host (002), older list editor (027).
    ItemsView = List,
    Text = List,
    ReadOnly = List,
    View = List,
    Edit = List,
}

namespace ControlPanel.Common;

/// <summary>
/// Kind of a view item. The parts were written against different versions of this enum, so the
/// older names stand beside the newer ones: a tile that shows its item's value is Default, called
/// Indication by the viewer and Generic by the editor.
/// </summary>
public enum ViewItemType
{
    Default = 0,
    Indication = Default,
    Generic = Default,
    Text = 1,
    Panel = 2,
}

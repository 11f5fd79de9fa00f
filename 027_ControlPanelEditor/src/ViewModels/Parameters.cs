/*
 * Holds constant upper bounds and defaults for the tile grid's width and height, plus one color
 * string.
 */
namespace ControlPanelEditor.ViewModels
{
    public static class Parameters
    {
        public const int MaxTilesGridWidth = 20;
        public const int MaxTilesGridHeight = 20;
        public const int DefaultGridWidth = 5;
        public const int DefaultGridHeight = 3;

        public static readonly string InvalidViewItemsBorderColor = "#FFD03030";
    }
}

/*
 * Plain name/value pair of strings; both default to empty rather than null.
 */
namespace ControlPanelEditor.ViewModels
{
    public class ItemPropertyData
    {
        public string Name { get; set; } = string.Empty;

        public string Value { get; set; } = string.Empty;
    }
}

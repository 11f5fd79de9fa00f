namespace ControlPanelEditorIntegration.Data
{
    /// <summary>
    /// A control panel as the host stores it: the items it shows and the layout of both views as
    /// JSON (ControlPanel.Common.Serialization.ControlPanelSettings).
    /// </summary>
    public class ControlPanelData
    {
        public ControlPanelItemData[] Items { get; set; } = new ControlPanelItemData[0];

        public string Json { get; set; }
    }

    /// <summary>
    /// One item of a control panel: which item of which resource, its place among the panel's
    /// items, its title, kind and icon.
    /// </summary>
    public class ControlPanelItemData
    {
        public int ResourceId { get; set; }

        public int Id { get; set; }

        public string ItemId { get; set; }

        public int Index { get; set; }

        public string Title { get; set; }

        public ItemType Type { get; set; }

        public string Icon { get; set; }
    }

    /// <summary>
    /// How an item is shown: its value as text, a button that runs it, or an on/off switch.
    /// </summary>
    public enum ItemType
    {
        Text,
        Button,
        Switch,
    }

    /// <summary>
    /// A problem the editor reports to its host before the panel is applied; a critical one stops
    /// the host from applying it.
    /// </summary>
    public class ValidationError
    {
        public string Message { get; set; }

        public bool Critical { get; set; }
    }
}

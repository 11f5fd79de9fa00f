using ControlPanelEditorIntegration.Data;

namespace ControlPanels.Managed
{
    /// <summary>
    /// An item of the host that can be put on a control panel: Id is its item id within the
    /// resource ResourceId.
    /// </summary>
    public class ControlPanelItem
    {
        public int ResourceId { get; set; }

        public string Id { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }

        public ItemType Type { get; set; }
    }

    /// <summary>
    /// The current value of an item. Timestamp is an OLE Automation date; ArgbColor is the colour
    /// the host gives the value (0 for none).
    /// </summary>
    public class ControlPanelItemValue
    {
        public double Timestamp { get; set; }

        public uint ArgbColor { get; set; }

        public ItemValueClass Class { get; set; }

        public ItemValueType Type { get; set; }

        public long LongValue { get; set; }

        public double DoubleValue { get; set; }

        public string StringValue { get; set; }
    }

    /// <summary>
    /// What a value stands for. The list editor names the on/off data class Variable, the tiles
    /// editor Data_on_off: one value, both names.
    /// </summary>
    public enum ItemValueClass
    {
        Data,
        Data_on_off,
        Variable = Data_on_off,
    }

    /// <summary>
    /// How a value is held. The list editor names a one-bit value Bool, the tiles editor Bit.
    /// </summary>
    public enum ItemValueType
    {
        Bit,
        Bool = Bit,
        Integer,
        Double,
        String,
    }
}

namespace IxriVex.Serialization
{
    /// <summary>
    /// Field value type. Callers spell some values differently; the aliases share one value.
    /// </summary>
    public enum DataType
    {
        Text = 0,
        String = Text,
        Integer = 1,
        Int = Integer,
        Int32 = Integer,
        Long = 2,
        Int64 = Long,
        Double = 3,
        Decimal = Double,
        DateTime = 4,
        Guid = 5,
        UUID = Guid
    }
}

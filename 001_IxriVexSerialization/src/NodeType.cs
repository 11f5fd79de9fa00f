namespace IxriVex.Serialization
{
    /// <summary>
    /// Discriminator of the filter tree nodes.
    /// </summary>
    public enum NodeType
    {
        Group = 0,
        TextField = 1,
        IntegerField = 2,
        LongField = 3,
        DateTimeField = 4,
        DoubleFiled = 5,
        GuidList = 6,
        TextList = 7
    }
}

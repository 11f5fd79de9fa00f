namespace IxriVex.Serialization
{
    /// <summary>
    /// Comparison of a text field; case sensitivity is the node's CaseSensitive flag.
    /// </summary>
    public enum TextOperator
    {
        Equal = 0,
        Equals = Equal,
        Contains = 1,
        IsNull = 2,
        IsNotNull = 3
    }
}

namespace IxriVex.Serialization
{
    /// <summary>
    /// Comparison of a date/time field; the "Equals"/"EqualsTo" names alias the same values.
    /// </summary>
    public enum DateTimeOperator
    {
        Equal = 0,
        Equals = Equal,
        NotEqual = 1,
        NotEquals = NotEqual,
        LessThan = 2,
        LessThanOrEqual = 3,
        LessThanOrEqualsTo = LessThanOrEqual,
        GreaterThan = 4,
        GreaterThanOrEqual = 5,
        GreaterThanOrEqualsTo = GreaterThanOrEqual,
        IsNull = 6,
        IsNotNull = 7
    }
}

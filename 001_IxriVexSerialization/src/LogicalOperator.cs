/*
 * Two ways to join conditions: And needs all to hold, Or needs any.
 */
namespace IxriVex.Serialization
{
    public enum LogicalOperator
    {
        And = 0,
        Or = 1
    }
}

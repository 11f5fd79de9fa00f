/*
 * Direction of a sort: Ascending is 0 and Descending is 1.
 */
namespace IxriVex.Serialization
{
    public enum SortOrder
    {
        Ascending = 0,
        Descending = 1
    }
}

/*
 * Base for query conditions that target one field, named by its id.
 */
namespace IxriVex.Serialization
{
    public abstract class FieldNode : Node
    {
        public string FieldId { get; set; }
    }
}

/*
 * Query condition that compares a long field to an optional value.
 */
namespace IxriVex.Serialization
{
    public class LongNode : FieldNode
    {
        public override NodeType NodeType => NodeType.LongField;
        public long? Value { get; set; }
        public NumericOperator Operator { get; set; }
    }
}

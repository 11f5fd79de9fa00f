/*
 * Query condition that compares an int field to an optional value.
 */
namespace IxriVex.Serialization
{
    public class IntegerNode : FieldNode
    {
        public override NodeType NodeType => NodeType.IntegerField;
        public int? Value { get; set; }
        public NumericOperator Operator { get; set; }
    }
}

/*
 * Query condition that compares a double field to an optional value.
 */
namespace IxriVex.Serialization
{
    public class DoubleNode : FieldNode
    {
        public override NodeType NodeType => NodeType.DoubleFiled;
        public double? Value { get; set; }
        public NumericOperator Operator { get; set; }
    }
}

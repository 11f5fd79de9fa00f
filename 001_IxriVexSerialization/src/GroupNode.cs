/*
 * Query node that combines its child nodes with one logical operator; the child list starts empty.
 */
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class GroupNode : Node
    {
        public override NodeType NodeType => NodeType.Group;
        public LogicalOperator LogicalOperator { get; set; }
        public List<Node> Operands { get; set; } = new List<Node>();
    }
}

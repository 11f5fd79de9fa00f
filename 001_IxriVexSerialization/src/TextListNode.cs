using System.Collections.Generic;

namespace IxriVex.Serialization
{
    /// <summary>
    /// Matches a text field against a set of values.
    /// </summary>
    public class TextListNode : FieldNode
    {
        public override NodeType NodeType => NodeType.TextList;

        public List<string> Values { get; set; } = new List<string>();
    }
}

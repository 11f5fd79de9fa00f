namespace IxriVex.Serialization
{
    /// <summary>
    /// Filter on a text field.
    /// </summary>
    public class TextNode : FieldNode
    {
        public override NodeType NodeType => NodeType.TextField;
        public string Value { get; set; }
        public TextOperator Operator { get; set; }
        public bool CaseSensitive { get; set; }
    }
}

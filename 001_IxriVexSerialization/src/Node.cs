/*
 * Root of the query condition tree serialized with Newtonsoft.Json; each concrete node reports its
 * kind through NodeType.
 */
using JsonSubTypes;
using Newtonsoft.Json;

namespace IxriVex.Serialization
{
    /// <summary>
    /// JsonSubtypes reads the NodeType value in incoming JSON to pick the subclass, so a new node
    /// type needs its own KnownSubType line here.
    /// </summary>
    [JsonConverter(typeof(JsonSubtypes), "NodeType")]
    [JsonSubtypes.KnownSubType(typeof(GroupNode), NodeType.Group)]
    [JsonSubtypes.KnownSubType(typeof(TextNode), NodeType.TextField)]
    [JsonSubtypes.KnownSubType(typeof(IntegerNode), NodeType.IntegerField)]
    [JsonSubtypes.KnownSubType(typeof(LongNode), NodeType.LongField)]
    [JsonSubtypes.KnownSubType(typeof(DateTimeNode), NodeType.DateTimeField)]
    [JsonSubtypes.KnownSubType(typeof(DoubleNode), NodeType.DoubleFiled)]
    [JsonSubtypes.KnownSubType(typeof(GuidListNode), NodeType.GuidList)]
    [JsonSubtypes.KnownSubType(typeof(TextListNode), NodeType.TextList)]
    public abstract class Node
    {
        public abstract NodeType NodeType { get; }
    }
}

/*
 * Query condition on a field, holding a list of GUID values that starts empty.
 */
using System;
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class GuidListNode : FieldNode
    {
        public override NodeType NodeType => NodeType.GuidList;

        public List<Guid> Values { get; set; } = new List<Guid>();
    }
}

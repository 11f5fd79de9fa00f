/*
 * Query condition that compares a date-time field to an optional value through a DateTimeOperator.
 */
using System;

namespace IxriVex.Serialization
{
    public class DateTimeNode : FieldNode
    {
        public override NodeType NodeType => NodeType.DateTimeField;
        public DateTime? Value { get; set; }
        public DateTimeOperator Operator { get; set; }
    }
}

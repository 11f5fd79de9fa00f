/*
 * Request that carries a 64-bit timestamp alongside its fixed type id.
 */
using System;

namespace IxriVex.Serialization
{
    public class LogRequest : Request
    {
        public const string RequestTypeGuid = "112E6E82-B0A6-4EA2-9F69-9AC018AF557A";

        public override string RequestType
        {
            get { return RequestTypeGuid;  }
        }

        public Int64 TimeStamp{ get; set; }
    }
}

using System;

namespace ActiveGuard.Serialization
{
    /// <summary>
    /// Asks the service for log entries. The JSON type field is read back from RequestTypeGuid, so
    /// that value must stay fixed once clients use it.
    /// </summary>
    public class LogRequest : Request
    {
        /// <summary>
        /// Unique type of the request. Must be transferred in request as argument.
        /// </summary>
        /// <value>Type: string</value>
        public const string RequestTypeGuid = @"112E6E82-B0A6-4EA2-9F69-9AC018AF557A";

        /// <summary>
        /// Type of the request
        /// </summary>
        /// <value>Type: string</value>
        public override string RequestType => RequestTypeGuid;

        /// <summary>
        /// Timestamp for filtering by date and time.
        /// Must be the same as timestamp in <see cref="LogResponse"/>
        /// </summary>
        /// <value>Type: <see cref="long"/></value>
        public long TimeStamp { get; set; }
    }
}

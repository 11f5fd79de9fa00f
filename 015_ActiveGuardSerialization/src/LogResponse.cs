using System.Collections.Generic;

namespace ActiveGuard.Serialization
{
    /// <summary>
    /// Answer to a LogRequest. TimeStamp echoes the request's value so the caller can match this
    /// answer to what it asked. Entries may be null when nothing was set.
    /// </summary>
    public class LogResponse : Response
    {
        /// <summary>
        /// Unique type of the response.
        /// </summary>
        /// <value>Type: string</value>
        public const string ResponseTypeGuid = @"2AE8D6EE-B8F5-45A4-A64F-DB56EC7F61D8";

        /// <summary>
        /// Type of the response
        /// </summary>
        /// <value>Type: string</value>
        public override string ResponseType => ResponseTypeGuid;

        /// <summary>
        /// <para>Timestamp for filtering by date and time.</para>
        /// <para>Should be equal to timestamp transferred in <see cref="LogRequest"/></para>
        /// </summary>
        /// <value>Type: <see cref="long"/></value>
        public long TimeStamp { get; set; }

        /// <summary>
        /// Logs will be transferred as array of <see cref="string"/>
        /// </summary>
        /// <value>Type: <see cref="string"/>[]</value>
        public List<string> Entries { get; set; }
    }
}

using System.Collections.Generic;

namespace ActiveGuard.Serialization
{
    /// <summary>
    /// Lists the alarm kinds the service offers, each with its watchlists, and the channel numbers
    /// it has.
    /// </summary>
    public class ServiceDescriptionResponse : Response
    {
        /// <summary>
        /// Unique type of the response.
        /// </summary>
        /// <value>Type: string</value>
        public const string ResponseTypeGuid = @"43B589D3-84E0-494F-A7C1-31B58D7643A4";

        /// <summary>
        /// Type of the response
        /// </summary>
        /// <value>Type: string</value>
        public override string ResponseType => ResponseTypeGuid;

        /// <summary>
        /// Available event types with its watchlists
        /// </summary>
        /// <value>Type: <see cref="AlarmDescription"/></value>
        public List<AlarmDescription> AlarmDescriptions { get; set; }

        /// <summary>
        /// Available channels information.
        /// </summary>
        /// <value>Type: <see cref="int"/>[].</value>
        public int[] Channels { get; set; }
    }
}

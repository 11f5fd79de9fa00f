namespace ActiveGuard.Serialization
{
    /// <summary>
    /// Carries no data; sending it asks the service for a ServiceDescriptionResponse. Its type GUID
    /// must stay unique among requests.
    /// </summary>
    public class ServiceDescriptionRequest : Request
    {
        /// <summary>
        /// Unique type of the request. Must be transferred in request as argument.
        /// </summary>
        /// <value>Type: string</value>
        public const string RequestTypeGuid = @"A2F5E048-8518-4DF4-8A1E-AEA3668E52AA";

        /// <summary>
        /// Type of the request
        /// </summary>
        /// <value>Type: string</value>
        public override string RequestType => RequestTypeGuid;
    }
}

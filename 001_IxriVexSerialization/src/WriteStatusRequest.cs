/*
 * Request with no payload, identified by its fixed request type id.
 */
namespace IxriVex.Serialization
{
    public class WriteStatusRequest: Request
    {
        public const string RequestTypeGuid = "720FC39A-CB82-48F1-8DD8-8A87BFCC7B9D";

        public override string RequestType
        {
            get { return RequestTypeGuid;  }
        }
    }
}

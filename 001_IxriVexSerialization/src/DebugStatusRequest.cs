/*
 * Request with no payload, identified by its fixed request type id.
 */
namespace IxriVex.Serialization
{
    public class DebugStatusRequest: Request
    {
        public const string RequestTypeGuid = "F22DC463-AEB8-4C3D-910A-27109BD754FA";

        public override string RequestType
        {
            get { return RequestTypeGuid;  }
        }
    }
}

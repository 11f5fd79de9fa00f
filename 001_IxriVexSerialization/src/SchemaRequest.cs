/*
 * Request with no payload, identified by its fixed request type id.
 */
namespace IxriVex.Serialization
{
    public class SchemaRequest: Request
    {
        public const string RequestTypeGuid = "7D80C029-FC7E-4085-A0F2-F1A4751172D2";

        public override string RequestType
        {
            get { return RequestTypeGuid;  }
        }
    }
}

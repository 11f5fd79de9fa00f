/*
 * Reports the state of one numbered request. RequestId is fixed at construction. Error, Progress,
 * ResponseData and IsRequestCompleted are settable and start as null, 0 or false.
 */
namespace IxriVex
{
    public class ResponseReceivedEventArgs
    {
        #region Public Constructors

        public ResponseReceivedEventArgs(int requestId)
        {
            RequestId = requestId;
        }

        #endregion Public Constructors

        #region Public Properties

        public DatabaseError Error { get; set; }
        public bool IsRequestCompleted { get; set; }
        public double Progress { get; set; }
        public string ResponseData { get; set; }
        public int RequestId { get; }

        #endregion Public Properties
    }
}

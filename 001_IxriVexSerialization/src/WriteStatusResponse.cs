namespace IxriVex.Serialization
{
    /// <summary>
    /// Write health: a status flag plus queue fill against its limit.
    /// </summary>
    public class WriteStatusResponse : Response
    {
        public const string ResponseTypeGuid = "280613E2-E0B9-414C-9A8E-07FD13E404DA";

        public override string ResponseType
        {
            get { return ResponseTypeGuid; }
        }

        /// <summary>
        /// Contains 0 if the database is not accepting writes because a write failed,
        ///  or 1 otherwise
        /// </summary>
        public int DatabaseStatus { get; set; }

        /// <summary>
        /// Contains the number of items waiting to be written
        /// </summary>
        public int WriteQueueSize { get; set; }

        /// <summary>
        /// Contains the maximum number of items that can wait to be written. When
        /// WriteQueueSize is greater than WriteQueueMaxSize, the database is not
        /// read to accept writes and will inform the calling system. 
        /// </summary>
        public int WriteQueueMaxSize { get; set; }
    }
}

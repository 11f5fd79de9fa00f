namespace IxriVex.Serialization
{
    /// <summary>
    /// The Data shape is not fixed by this type, so it deserializes as loose JSON.
    /// </summary>
    public class DebugStatusResponse : Response
    {
        public const string ResponseTypeGuid = "154FF50A-0D12-42A2-9914-54FC4F7242D2";

        public override string ResponseType
        {
            get { return ResponseTypeGuid; }
        }

        /// <summary>
        /// This methodology allows us to transmit debug information without having to
        /// record and deserialize. The paired client (at the exact time of development)
        /// is expected to know the exact structure of this field, and will just write 
        /// it out as a string.
        /// </summary>
        public object Data { get; set; }
    }
}

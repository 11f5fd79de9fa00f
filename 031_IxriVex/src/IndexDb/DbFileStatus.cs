namespace IxriVex.IndexDb
{
    public enum DbFileStatus
    {
        /// <summary>
        /// The file is in use.
        /// </summary>
        Ok = 0,
        /// <summary>
        /// The index lists the file but it is gone from the folder.
        /// </summary>
        Missing = 1,
        /// <summary>
        /// The file could not be opened; its Message tells why.
        /// </summary>
        Invalid = 2
    }
}

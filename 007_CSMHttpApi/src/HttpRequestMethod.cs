namespace CSM.HttpApi
{
    /// <summary>
    /// HTTP request method.
    /// </summary>
    public enum HttpRequestMethod
    {
        /// <summary>
        /// Unknown is first, so it is the default (zero) value.
        /// </summary>
        Unknown,
        Get,
        Post,
        Options
    }
}

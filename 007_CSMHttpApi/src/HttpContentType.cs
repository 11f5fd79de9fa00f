namespace CSM.HttpApi
{
    /// <summary>
    /// Content type for HTTP request and response.
    /// </summary>
    public enum HttpContentType
    {
        /// <summary>
        /// Each member carries its MIME type string in HttpContentTypeValue.
        /// </summary>
        [HttpContentTypeValue("text/plain")]
        Plain,
        [HttpContentTypeValue("text/html")]
        Html,
        [HttpContentTypeValue("application/json")]
        Json
    }
}

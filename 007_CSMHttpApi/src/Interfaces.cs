namespace CSM.HttpApi
{
    /// <summary>
    /// Interface for an action request handler.
    /// </summary>
    public interface IHttpApiAction
    {
        /// <summary>
        /// Performs specified action.
        /// </summary>
        /// <param name="context">Action context.</param>
        /// <param name="data">Action data that has usually came in HTTP request body.</param>
        /// <returns>Returns an object that contains HTTP response parameters.</returns>
        IHttpApiResponse PerformAction(HttpApiActionContext context, string data);
    }

    /// <summary>
    /// Interface for an HTTP response.
    /// </summary>
    public interface IHttpApiResponse
    {
        /// <summary>
        /// A response is a status code, a content type and a text body.
        /// </summary>
        System.Net.HttpStatusCode StatusCode { get; }
        HttpContentType HttpContentType { get; }
        string Body { get; }
    }
}

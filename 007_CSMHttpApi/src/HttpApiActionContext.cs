namespace CSM.HttpApi
{
    /// <summary>
    /// Context of an action request handed to IHttpApiAction.PerformAction.
    /// </summary>
    public class HttpApiActionContext
    {
    }
}

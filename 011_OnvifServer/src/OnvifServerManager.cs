/*
 * Declares the request access classes and the contract for handling one HttpListener request
 * together with a wait handle.
 */
using System.Collections.Generic;

namespace OnvifServer
{
  internal enum EAccessClass
  {
    PRE_AUTH,
    READ_SYSTEM,
    READ_MEDIA,

    /// <summary>
    /// ReadMedia is an alias with the same value as READ_MEDIA.
    /// </summary>
    ReadMedia = READ_MEDIA
  }

  public interface IHttpRequestHandler
  {
    void HandleRequest(System.Net.HttpListenerContext httpListenerContext, System.Threading.WaitHandle waitHandle);
  }
}

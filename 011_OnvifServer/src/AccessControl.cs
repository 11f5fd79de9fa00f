/*
 * Decides whether an ONVIF request may proceed by checking HTTP Digest credentials, WS-Security
 * credentials, or both, and answers failures with a 401 digest challenge. One shared set of user
 * accounts is given to both checkers by SetUsers, which should run before Authenticate.
 * Authenticate checks a digest header first if one is present and fails at once if it is wrong. It
 * then passes digest-only requests, challenges requests that have no credentials, and hands any
 * envelope security to the WS-Security manager.
 */
using OnvifServer.Digest;
using System.Web;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel.Channels;

namespace OnvifServer
{
    class AccessControl
    {
        private DigestAuthenticationManager _digestAuthManager;
        private WSSAuthManager _WSSAuthManager;

        public AccessControl(DigestAuthenticationManager digestAuthManager, WSSAuthManager WSSAuth)
        {
            _digestAuthManager = digestAuthManager;
            _WSSAuthManager = WSSAuth;
        }

        /// <summary>
        /// Builds one Users object from the name-to-password map and gives that same object to both
        /// managers, so digest and WS-Security checks see the same accounts.
        /// </summary>
        public void SetUsers(Dictionary<string, string> users)
        {
            var u = new Users(users);
            _WSSAuthManager.SetUsers(u);
            _digestAuthManager.SetUsers(u);
        }

        /// <summary>
        /// Only sets status 401 and adds the WWW-Authenticate header. Nothing here writes a body or
        /// closes the response.
        /// </summary>
        private void DigestChallange(HttpListenerResponse response, string digestAuthHeaderValue)
        {
            response.StatusCode = 401;
            response.AddHeader("WWW-Authenticate", digestAuthHeaderValue);
        }

        public bool Authenticate(EAccessClass accessClass, HttpListenerContext httpListenerContext, Security envelopeSecurity, MessageVersion messageVersion)
        {
            // PRE_AUTH requests (service addresses, capabilities, device clock) pass with no
            // credential check, as ONVIF allows; every other access class needs credentials.
            if (accessClass == EAccessClass.PRE_AUTH)
                return true;

            var request = httpListenerContext.Request;
            var clientIp = request.RemoteEndPoint.Address.ToString();
            var digestHeader = _digestAuthManager.FindDigestHeaderValue(request.Headers as WebHeaderCollection);
            if (digestHeader != null)
            {
                // A failed digest check ends with a fresh challenge for the client's address, and
                // a stale result from the manager is copied onto it. Per HTTP Digest, stale tells
                // the client its nonce expired rather than its password being wrong.
                if(!_digestAuthManager.AuthenticateRequest(request.HttpMethod, digestHeader, out var stale))
                {
                    var d = _digestAuthManager.NewDigestChallange(clientIp);
                    if (stale)
                        d.Stale = true;
                    DigestChallange(httpListenerContext.Response, d.GenerateHeaderString());
                    return false;
                }
            }

            // With no WS-Security in the envelope, the request passes only if a digest header was
            // present and verified above. Otherwise it gets a new challenge.
            if (envelopeSecurity == null)
            {
                if (digestHeader != null)
                    return true;
                else
                {
                    var d = _digestAuthManager.NewDigestChallange(clientIp);
                    DigestChallange(httpListenerContext.Response, d.GenerateHeaderString());
                    return false;
                }
            }

            // When the envelope carries WS-Security it is always checked, so a request that also
            // sent a valid digest header must pass both. The WSS manager receives the response as
            // well.
            return _WSSAuthManager.Authenticate(
                envelopeSecurity,
                httpListenerContext.Response,
                messageVersion);
        }
    }
}

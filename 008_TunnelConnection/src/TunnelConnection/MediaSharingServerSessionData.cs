/*
 * Holds a media sharing session's id, its expiry time and its encoding key.
 */
using System;

namespace TunnelConnection
{
    public class MediaSharingServerSessionData
    {
        public string SessionId { get; set; }
        public DateTime ValidUntil { get; set; }
        public string EncodingKey { get; set; }
    }
}

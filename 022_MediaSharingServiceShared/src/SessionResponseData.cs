/*
 * Session data: an id, the time it stays valid until, and an encoding key as a string.
 */
using System;
namespace MediaSharingServiceShared
{
    public class SessionResponseData
    {
        public string SessionId { get; set; }

        public DateTime ValidUntil { get; set; }

        public string EncodingKey { get; set; }
    }
}

/*
 * Pairs a server's Guid identifier with a title string.
 */
using System;
namespace MediaSharingServiceShared
{
    public class CynotecServerInfo
    {
        public Guid ServerId { get; set; }

        public string Title { get; set; }
    }
}

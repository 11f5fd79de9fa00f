/*
 * Holds one server's settings, its live stream collection and its archive stream list together in
 * a single object.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Serialization;
using NLog;

namespace OnvifServer
{
  internal class Config
  {
    public ServerConfiguration ServerConfiguration { get; set; }

    public StreamCollection LiveStreams { get; set; }

    public List<ArchiveStream> ArchiveStreams { get; set; }
  }
}

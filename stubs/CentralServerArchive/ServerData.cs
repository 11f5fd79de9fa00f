// Stand-in for the product's central server, which is not in the repository: it plays the server for the
// archive backup wizard (043) from a data folder. The folder holds server.xml (users with their password and
// permissions, archive servers, visual groups and channels) and the recorded files of each channel under
// archive/<server id>/<channel guid>/<stream type>/<from>_<to>.mdat and .mixt (times yyyyMMddHHmmss, server time).
// The server runs on this machine: a host name that is not this machine is not reached. Its data folder is
// <ProgramData>/CentralServer (RALSAVEL_PROGRAMDATA sets ProgramData). While a file named "offline" is in the
// folder the server does not answer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;

namespace CentralServer.StandIn
{
    [XmlRoot("CentralServer")]
    public class ServerData
    {
        public class User
        {
            [XmlAttribute] public string Name { get; set; }
            [XmlAttribute] public string Password { get; set; }
            /// <summary>Permission names separated by blanks (AdminPermissions).</summary>
            [XmlAttribute] public string Permissions { get; set; }
        }

        public class ArchiveServer
        {
            [XmlAttribute] public int Id { get; set; }
            [XmlAttribute] public string Title { get; set; }
            /// <summary>Empty for the recorder of the central server itself, which clients reach at the login host.</summary>
            [XmlAttribute] public string Address { get; set; }
            /// <summary>How fast the server sends recorded data to a backup (bytes per second); 0 is unlimited.</summary>
            [XmlAttribute] public int BytesPerSecond { get; set; }
        }

        public class Group
        {
            [XmlAttribute] public int Id { get; set; }
            [XmlAttribute] public string Title { get; set; }
            [XmlAttribute] public int Parent { get; set; }
        }

        public class Channel
        {
            [XmlAttribute] public int Id { get; set; }
            [XmlAttribute] public string Guid { get; set; }
            [XmlAttribute] public string Title { get; set; }
            [XmlAttribute] public int Server { get; set; }
            [XmlAttribute] public int Group { get; set; }
        }

        /// <summary>One recorded file pair of a stream, covering From to To.</summary>
        public class RecordedFile
        {
            public string MdatPath;
            public string MixtPath;
            public DateTime From;
            public DateTime To;
        }

        public const string FileName = "server.xml";
        public const string TimeFormat = "yyyyMMddHHmmss";

        [XmlElement("User")] public List<User> Users { get; set; } = new List<User>();
        [XmlElement("Server")] public List<ArchiveServer> Servers { get; set; } = new List<ArchiveServer>();
        [XmlElement("Group")] public List<Group> Groups { get; set; } = new List<Group>();
        [XmlElement("Channel")] public List<Channel> Channels { get; set; } = new List<Channel>();

        [XmlIgnore] public string Folder { get; private set; }

        /// <summary>The folder the server on this machine keeps its data in.</summary>
        public static string DefaultFolder => Path.Combine(Ralsavel.ProgramData.GetDirectory(), "CentralServer");

        public void Save(string folder)
        {
            Directory.CreateDirectory(folder);
            using (var stream = System.IO.File.Create(Path.Combine(folder, FileName)))
                new XmlSerializer(typeof(ServerData)).Serialize(stream, this);
        }

        public static ServerData Load(string folder)
        {
            using (var stream = System.IO.File.OpenRead(Path.Combine(folder, FileName)))
            {
                var data = (ServerData)new XmlSerializer(typeof(ServerData)).Deserialize(stream);
                data.Folder = folder;
                return data;
            }
        }

        /// <summary>Writes a recorded file pair of a channel's stream with the given sizes (for examples and tests).</summary>
        public static void WriteRecording(string folder, int serverId, string channelGuid, RecordingStreamTypes type,
            DateTime from, DateTime to, int mdatSize, int mixtSize)
        {
            var directory = Path.Combine(folder, "archive", serverId.ToString(CultureInfo.InvariantCulture), channelGuid, type.ToString());
            Directory.CreateDirectory(directory);
            var name = Path.Combine(directory, from.ToString(TimeFormat, CultureInfo.InvariantCulture) + "_" + to.ToString(TimeFormat, CultureInfo.InvariantCulture));
            var random = new Random(name.GetHashCode());
            var bytes = new byte[mdatSize];
            random.NextBytes(bytes);
            System.IO.File.WriteAllBytes(name + ".mdat", bytes);
            bytes = new byte[mixtSize];
            random.NextBytes(bytes);
            System.IO.File.WriteAllBytes(name + ".mixt", bytes);
        }

        /// <summary>
        /// The data folder of the server at this host, or null when the host is not this machine, the server has no
        /// data or is offline.
        /// </summary>
        public static string Resolve(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                return null;
            var name = host.Trim();
            var colon = name.LastIndexOf(':');
            if (colon > 0 && name.IndexOf(':') == colon)
                name = name.Substring(0, colon);
            if (!IsThisMachine(name))
                return null;
            var folder = DefaultFolder;
            if (!System.IO.File.Exists(Path.Combine(folder, FileName)) || System.IO.File.Exists(Path.Combine(folder, "offline")))
                return null;
            return folder;
        }

        private static bool IsThisMachine(string name)
        {
            if (string.Equals(name, "localhost", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(name, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;
            return IPAddress.TryParse(name.Trim('[', ']'), out var address) && IPAddress.IsLoopback(address);
        }

        /// <summary>The archive server that answers at this address: the one with that address, else the central server's own.</summary>
        public ArchiveServer FindServer(string address)
        {
            return Servers.FirstOrDefault(x => string.Equals(x.Address, address, StringComparison.OrdinalIgnoreCase))
                   ?? Servers.FirstOrDefault(x => string.IsNullOrEmpty(x.Address));
        }

        /// <summary>The recorded file pairs of a stream that overlap from..to, oldest first.</summary>
        public IEnumerable<RecordedFile> GetRecordings(int serverId, string channelGuid, RecordingStreamTypes type, DateTime from, DateTime to)
        {
            var directory = Path.Combine(Folder, "archive", serverId.ToString(CultureInfo.InvariantCulture), channelGuid, type.ToString());
            if (!Directory.Exists(directory))
                yield break;
            foreach (var mdat in Directory.GetFiles(directory, "*.mdat").OrderBy(x => x, StringComparer.Ordinal))
            {
                var parts = Path.GetFileNameWithoutExtension(mdat).Split('_');
                if (parts.Length != 2 ||
                    !DateTime.TryParseExact(parts[0], TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start) ||
                    !DateTime.TryParseExact(parts[1], TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
                    continue;
                if (end <= from || start >= to)
                    continue;
                yield return new RecordedFile { MdatPath = mdat, MixtPath = Path.ChangeExtension(mdat, ".mixt"), From = start, To = end };
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Clt.DomainResources;

namespace Clt.DomainResources
{
    public enum ResourceType
    {
        Server = 0,
        Channel = 1,
        VisualGroup = 2,
        User = 3
    }

    /// <summary>A resource of the domain: a server, a channel, a visual group (folder) ...</summary>
    public class Resource
    {
        public int Id { get; set; }
        public ResourceType Type { get; set; }
        public string Title { get; set; }
    }

    /// <summary>A parent-child link between two resources (a channel or group inside a group).</summary>
    public class Relation
    {
        public int ParentId { get; set; }
        public int ChildId { get; set; }
    }

    /// <summary>A server of the domain, with the address its clients connect to.</summary>
    public class Server
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string ConnectionString { get; set; }
    }

    /// <summary>A channel's archive track on one server.</summary>
    public class ArchiveTrack
    {
        public string ChannelGuid { get; set; }
        public int ChannelIdentifier { get; set; }
        public string Title { get; set; }
        public int ServerIdentifier { get; set; }
    }

    /// <summary>The changes of one kind of item in an update.</summary>
    public class Changes<T>
    {
        public Changes(IEnumerable<T> added)
        {
            Added = added.ToList();
        }

        public IReadOnlyList<T> Added { get; private set; }
    }
}

namespace Clt
{
    /// <summary>An update of the domain's resources as the central server sends it to a client.</summary>
    public class DomainResourceUpdatingEventArgs : System.EventArgs
    {
        public DomainResourceUpdatingEventArgs(IEnumerable<Server> servers, IEnumerable<Resource> resources,
            IEnumerable<Relation> relations, IEnumerable<ArchiveTrack> archiveTracks)
        {
            Servers = new Changes<Server>(servers);
            Resources = new Changes<Resource>(resources);
            AddedResourceRelations = relations.ToList();
            UpdatedArchiveTracks = archiveTracks.ToList();
        }

        public Changes<Server> Servers { get; private set; }
        public Changes<Resource> Resources { get; private set; }
        public IReadOnlyList<Relation> AddedResourceRelations { get; private set; }
        public IReadOnlyList<ArchiveTrack> UpdatedArchiveTracks { get; private set; }
    }
}

// Stand-in for the central server's administration session (the native client session of the central server):
// signs in against the users of the stand-in server (ServerData.cs) and answers the calls its clients make.
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer.StandIn;
using Clt;
using Clt.DomainResources;

namespace CentralServer
{
    public class AdminSession : IDisposable
    {
        private readonly string _host;
        private readonly ServerData.User _user;

        private AdminSession(string host, ServerData.User user)
        {
            _host = host;
            _user = user;
        }

        public string Host => _host;

        public string User => _user.Name;

        /// <summary>Signs in at the server of this host; throws CSException when it is not reached or refuses the login.</summary>
        public static AdminSession Connect(string host, string user, string password, string twoFactorAuthToken)
        {
            var data = LoadData(host);
            var account = data.Users.FirstOrDefault(x => string.Equals(x.Name, user, StringComparison.OrdinalIgnoreCase));
            if (account == null || account.Password != (password ?? string.Empty))
                throw new CSException(CSException.E_LOGON_FAILURE);
            return new AdminSession(host, account);
        }

        /// <summary>Throws CSException when the server no longer answers.</summary>
        public void Ping()
        {
            LoadData(_host);
        }

        public UserPrivileges GetEffectiveUserPrivileges()
        {
            var data = LoadData(_host);
            var user = data.Users.First(x => x.Name == _user.Name);
            var privileges = new UserPrivileges();
            foreach (var name in (user.Permissions ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                privileges.Permissions.Add((AdminPermissions)Enum.Parse(typeof(AdminPermissions), name, true));
            return privileges;
        }

        /// <summary>The servers, groups, channels and archive tracks a backup may read; refused without the Backup permission.</summary>
        public DomainResourceUpdatingEventArgs GetUserBackupResourses()
        {
            if (!GetEffectiveUserPrivileges().Permissions.Contains(AdminPermissions.Backup))
                throw new CSException(CSException.E_ACCESSDENIED);
            var data = LoadData(_host);
            var servers = data.Servers.Select(x => new Clt.DomainResources.Server { Id = x.Id, Title = x.Title, ConnectionString = x.Address });
            var resources = data.Groups.Select(x => new Resource { Id = x.Id, Title = x.Title, Type = ResourceType.VisualGroup })
                .Concat(data.Channels.Select(x => new Resource { Id = x.Id, Title = x.Title, Type = ResourceType.Channel }));
            var relations = data.Groups.Where(x => x.Parent != 0).Select(x => new Relation { ParentId = x.Parent, ChildId = x.Id })
                .Concat(data.Channels.Where(x => x.Group != 0).Select(x => new Relation { ParentId = x.Group, ChildId = x.Id }));
            var tracks = data.Channels.Select(x => new Clt.DomainResources.ArchiveTrack
            {
                ChannelGuid = x.Guid, ChannelIdentifier = x.Id, Title = x.Title, ServerIdentifier = x.Server
            });
            return new DomainResourceUpdatingEventArgs(servers, resources, relations, tracks);
        }

        public void Dispose()
        {
        }

        private static ServerData LoadData(string host)
        {
            var folder = ServerData.Resolve(host);
            if (folder == null)
                throw new CSException(CSException.E_HOST_NOT_FOUND);
            return ServerData.Load(folder);
        }
    }
}

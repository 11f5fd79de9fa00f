/*
 * Wraps a native archive-backup session for the wizard. The constructors build the server and
 * track catalogue from a domain resource update, or restore a saved task. InitializeSession then
 * binds the selected tracks and time range, and PrepareForDownload adds the encryption settings.
 * The async operations each block a pool thread until the native operation ends, and a busy flag
 * plus a task kind guard them. UpdateProgress turns native progress into ClientPogress snapshots
 * for Updated subscribers. A task can also be written to, read from or removed as an XML file in a
 * per-user configuration folder, so an interrupted backup can be resumed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Garvanex.Data;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Utililities;

using Garvanex.Shell;
using Garvanex.Shell.Helpers;
using Ralsavel.Diagnostics;
using Trace = Ralsavel.Diagnostics.Trace;
using CentralServer;
using Clt;
using Clt.ArchiveBackup;
using Clt.DomainResources;

namespace Garvanex.ArchiveBackupWizard
{
    public sealed class ArchiveBackupSession
    {
        #region Nested types

        /// <summary>
        /// Carries one ClientPogress snapshot from UpdateProgress to Updated subscribers.
        /// </summary>
        public class SessionProgressEventArgs : EventArgs
        {
            #region Private fields

            private readonly ClientPogress _progress;

            #endregion

            public SessionProgressEventArgs(ClientPogress progress)
            {
                _progress = progress;
            }

            public ClientPogress Progress
            {
                get { return _progress; }
            }
        }
        #endregion

        #region Private constants


        private const string PortablePlayerDirectory = "PortablePlayer";
        #endregion

        #region Public fields

        /// <summary>
        /// Both defaults are taken once, when the object is created, and converted to server time.
        /// Created at 10:00, the range runs from 10:00 the previous day to 10:00 today.
        /// </summary>
        public DateTime EndTime = DateTime.Now.FromUiToServerTime();
        public string ExportFolder = "";
        public DateTime StartTime = DateTime.Now.AddHours(-24).FromUiToServerTime();

        #endregion

        #region События

        /// <summary>
        /// Raised synchronously, on whatever thread calls UpdateProgress.
        /// </summary>
        public event EventHandler<SessionProgressEventArgs> Updated;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Leaves every field unset. GetRelations then returns null and GetResources an empty
        /// sequence, and any member that uses the native session or the catalogue fails until those
        /// are set.
        /// </summary>
        public ArchiveBackupSession()
        {
        }

        public ArchiveBackupSession(DomainResourceUpdatingEventArgs domainResourceUpdatingEventArgs, ConnectionData connectionData, ConnectionArgs connectionArgs)
        {
            _connectionData = connectionData;
            _connectionArgs = connectionArgs;
            // ToDictionary throws if two added resources share an Id.
            _resources = domainResourceUpdatingEventArgs.Resources.Added.ToDictionary(x => x.Id, x => x);

            _relations = domainResourceUpdatingEventArgs.AddedResourceRelations.ToList();

            List<ArchiveTrack> archiveTrackList = domainResourceUpdatingEventArgs.UpdatedArchiveTracks.ToList();
            var dictionary = new Dictionary<string, int>();
            // Tracks without a channel guid are left out of the id map. If a guid repeats, the
            // last track's identifier wins.
            foreach (ArchiveTrack archiveTrack in archiveTrackList.Where(track => track.ChannelGuid != null))
                dictionary[archiveTrack.ChannelGuid] = archiveTrack.ChannelIdentifier;
            _channelsIds = dictionary;

            List<CentralServer.ArchiveBackupTracks.Server> servers = domainResourceUpdatingEventArgs.Servers.Added.Select(
                x => new CentralServer.ArchiveBackupTracks.Server
                {
                    ConnectionData = x.ConnectionString,
                    Id = x.Id,
                    Title = x.Title
                }).ToList();

            // Unlike the id map, this list keeps tracks whose ChannelGuid is null.
            List<CentralServer.ArchiveBackupTracks.ArchiveTrack> archiveTracks = domainResourceUpdatingEventArgs.UpdatedArchiveTracks.Select(
                x => new CentralServer.ArchiveBackupTracks.ArchiveTrack
                {
                    Id = x.ChannelGuid,
                    Title = x.Title,
                    ServerId = x.ServerIdentifier
                }).ToList();
            _archiveBackupTracks = new CentralServer.ArchiveBackupTracks
            {
                ArchiveTracks = archiveTracks,
                Servers = servers
            };
            // Must run after _archiveBackupTracks is assigned, because it rewrites that
            // catalogue's server entries.
            UpdateLoginInfo();
        }

        public ArchiveBackupSession(DomainResourceUpdatingEventArgs domainResourceUpdatingEventArgs,
                                    ArchiveBackupTask task, ConnectionData connectionData, ConnectionArgs connectionArgs,
                                    string archivePass) : this(domainResourceUpdatingEventArgs, connectionData,
                                                                connectionArgs)
        {
            Restored = true;
            // The catalogue from the chained constructor stays unset in the native session. The
            // serialized progress below is what lets the native side resume where the saved task
            // stopped.
            _session = new Clt.ArchiveBackup.ArchiveBackupSession();
            ExportFolder = task.ExportFolder;
            StartTime = task.StartTime;
            EndTime = task.EndTime;
            _session.SetLogin(_connectionArgs.Username, _connectionArgs.Password, _connectionArgs.TwoFactorAuthToken);
            _session.SetCloudConnectionData(_connectionArgs.GetCloudConnectionData());
            _session.SetPath(ExportFolder);
            _session.SetEncryptionPassword(archivePass);
            _session.SetSerializedProgress(task.Progress);
        }

        /// <summary>
        /// Whether the password opens the backup whose serialized progress is given; the hint is the one set with it.
        /// </summary>
        public static bool IsEncryptionPasswordValid(string folder, string progress, string password, out string hint)
        {
            return Clt.ArchiveBackup.ArchiveBackupSession.IsEncryptionPasswordValid(folder, progress, password, out hint);
        }

        public IEnumerable<Relation> GetRelations()
        {
            return _relations;
        }

        public IEnumerable<Resource> GetResources()
        {
            // _resources is null only after the parameterless constructor, which makes this return
            // an empty sequence.
            return _resources?.Select(x => x.Value) ?? Enumerable.Empty<Resource>();
        }

        public int GetChannelId(string guid)
        {
            // A guid that is not in the map gives the default value instead of throwing.
            return _channelsIds.GetValueOrDefault(guid);
        }
        #endregion
        #region Private fields

        private readonly Dictionary<string, int> _channelsIds;
        private readonly List<Relation> _relations;
        private readonly Dictionary<int, Resource> _resources;

        #endregion
        #region Public properties
        /// <summary>
        /// True only for sessions rebuilt from a saved ArchiveBackupTask.
        /// </summary>
        public readonly bool Restored;
        /// <summary>
        /// Volatile because RunAndWaitTaskAsync sets and clears it around awaits, while IsBusy may
        /// be read from other threads.
        /// </summary>
        private volatile bool _isBusy;
        private ClientPogress _progress;
        private Clt.ArchiveBackup.ArchiveBackupSession _session;
        private TaskKind _taskKind;
        public PortablePlayerOption PortablePlayerOption;
        public string ArchivePassword;
        public string ArchivePasswordHint;
        public EncryptionCipher EncryptionCipher;
        private readonly ConnectionData _connectionData;
        private readonly ConnectionArgs _connectionArgs;
        private readonly CentralServer.ArchiveBackupTracks _archiveBackupTracks;

        public ClientPogress Progress
        {
            get { return _progress; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
        }
        #endregion

        public long CalculatePortablePlayerSize()
        {
            try
            {
                // Measures the PortablePlayer folder beside the executing assembly. Any failure,
                // such as a missing folder, yields 0 rather than an exception.
                return Misc.CalculateDirectorySize(Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), PortablePlayerDirectory));
            }
            catch (Exception)
            {
                return 0;
            }
     
        }

        private void UpdateLoginInfo()
        {
            foreach (var server in _archiveBackupTracks.Servers)
            {
                // Servers with Id 101, or with no connection string, get the host the user logged
                // in to.
                if (server.Id == 101 || String.IsNullOrEmpty(server.ConnectionData))
                {
                    server.ConnectionData = _connectionArgs.Host;
                }
            }
        }

        #region Public methods - Control operations
        /// <summary>
        /// Requests a stop only if one is not already stopped or pending. With hardStop set, it blocks
        /// the caller until the session reports Stopped, and that can take as long as the session
        /// needs.
        /// </summary>
        public void Stop(bool hardStop = true)
        {
            Trace.Write("Stop");
            try
            {
                var sessionProgress = _session.GetProgress();
                sessionProgress.Trace("Stop");

                // A stop is requested at most once. A session that is already stopping or stopped
                // still goes through the hard-stop wait below.
                bool canRequestStop = sessionProgress.Status != SessionProgressStatus.Stopped &&
                                      sessionProgress.Status != SessionProgressStatus.StopRequired;

                if (canRequestStop)
                    _session.RequestStop();

                if (hardStop == false)
                    return;

                // Wait() blocks the calling thread while a pool thread polls once a second. There
                // is no timeout.
                WaitForConditionAsync(_session, x => x.Status == SessionProgressStatus.Stopped)
                    .Wait();
            }
            finally
            {
                Trace.Write("Stop return");
            }
        }
        #endregion
        #region Private methods - Control Operations

        private static Task<SessionProgress> WaitForConditionAsync(Clt.ArchiveBackup.ArchiveBackupSession session,
                                                                   Func<SessionProgress, bool> condition)
        {
            // After the condition holds, progress is read again, so the returned snapshot may be
            // newer than the one that met the condition.
            return Task.Factory.StartNew(() =>
            {
                WaitForCondition(session, condition);
                var sessionProgress = session.GetProgress();
                sessionProgress.Trace("WaitForConditionAsync");
                return sessionProgress;
            });
        }

        private static void WaitForCondition(Clt.ArchiveBackup.ArchiveBackupSession session,
                                             Func<SessionProgress, bool> condition)
        {
            Trace.Write($"WaitForCondition {condition}");

            SessionProgress progress = session.GetProgress();
            progress.Trace("WaitForCondition");
            if (condition(progress))
            {
                return;
            }

            // The event is never waited on by anyone else. Setting it only makes the next WaitOne
            // return true at once, which ends the loop.
            using (var manualResetEvent = new ManualResetEvent(false))
            {
                // Polls about once a second, with no upper limit on the number of rounds.
                while (!manualResetEvent.WaitOne(1000))
                {
                    progress = session.GetProgress();
                    progress.Trace("WaitForCondition");
                    if (condition(progress))
                    {
                        manualResetEvent.Set();
                    }
                }
            }
        }

        #endregion
        #region Public methods - Execution

        public async Task<SessionProgress> CreateFilesAsync()
        {
            return await RunAndWaitTaskAsync(CreateFilesAsync(_session), TaskKind.Session);
        }

        public async Task<SessionProgress> CopyPortablePlayerAsync()
        {
            // With no portable player chosen this does nothing and returns a default progress. The
            // copy does not go through RunAndWaitTaskAsync, so it changes neither IsBusy nor the
            // task kind.
            if (PortablePlayerOption == PortablePlayerOption.None)
            {
                return new SessionProgress();
            }

            try
            {
                return await Task.Factory.StartNew(() =>
                {
                    PortablePlayerHelper.CopyPortablePlayer(PortablePlayerOption, ExportFolder);
                    return new SessionProgress();
                });
            }
            catch (Exception ex)
            {
                // Any copy failure is reported through hResult instead of being thrown.
                return new SessionProgress {hResult = ex.HResult};
            }
        }

        public async Task<SessionProgress> DownloadAsync()
        {
            return await RunAndWaitTaskAsync(DownloadAsync(_session), TaskKind.Session);
        }

        public async Task<SessionProgress> GetStatisticsAsync()
        {
            return await RunAndWaitTaskAsync(GetStatisticsAsync(_session), TaskKind.Session);
        }

        /// <summary>
        /// The caller builds the task argument before this method runs, so the native operation is
        /// already queued when the busy check throws. The flag and task kind describe only the
        /// awaited period.
        /// </summary>
        private async Task<SessionProgress> RunAndWaitTaskAsync(Task<SessionProgress> task, TaskKind taskKind)
        {
            if (_isBusy)
                throw new InvalidOperationException("");

            try
            {
                _isBusy = true;
                _taskKind = taskKind;
                await task;
                // The task has already completed at this point, so Result does not block.
                return task.Result;
            }
            finally
            {
                _isBusy = false;
                // The finally block resets the busy state even when the operation throws, so a
                // failed run does not lock out later calls.
                _taskKind = TaskKind.None;
            }   
        }
        #endregion

        #region Private methods

        private static Task<SessionProgress> CreateFilesAsync(Clt.ArchiveBackup.ArchiveBackupSession session)
        {
            // Issues the request and then blocks a pool thread in WaitForOperationEnd until the
            // native operation finishes. The final progress is the result.
            return Task.Factory.StartNew(() =>
            {
                Trace.Write("session.RequestCreateFiles()...");
                session.RequestCreateFiles();
                Trace.Write("session.WaitForOperationEnd()...");
                session.WaitForOperationEnd();
                var sessionProgress = session.GetProgress();
                sessionProgress.Trace("CreateFilesAsync");
                return sessionProgress;
            });
        }

        private static Task<SessionProgress> DownloadAsync(Clt.ArchiveBackup.ArchiveBackupSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                Trace.Write("session.RequestDownload()...");
                session.RequestDownload();
                Trace.Write("session.WaitForOperationEnd()...");
                session.WaitForOperationEnd();
                var sessionProgress = session.GetProgress();
                sessionProgress.Trace("DownloadAsync");
                return sessionProgress;
            });
        }

        private static Task<SessionProgress> GetStatisticsAsync(Clt.ArchiveBackup.ArchiveBackupSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                Trace.Write("session.RequestStatistic()...");
                session.RequestStatistic();
                Trace.Write("session.WaitForOperationEnd()...");
                session.WaitForOperationEnd();
                var sessionProgress = session.GetProgress();
                sessionProgress.Trace("GetStatisticsAsync");
                return sessionProgress;
            });
        }
        #endregion

        public void UpdateSelection(Data data)
        {
            foreach (Channel channel in data.Channels)
            {
                foreach (Track track in channel.Tracks)
                {
                    // An unselected track is removed as a whole, and its streams are skipped. For
                    // selected tracks, only the unselected streams are removed one by one.
                    if (!track.IsSelected)
                    {
                        _session.RemoveTrack(track.Server, track.Channel.Guid);
                        continue;
                    }

                    foreach (Stream stream in track.Streams)
                    {
                        if (!stream.IsSelected)
                        {
                            _session.RemoveStream(stream.Track.Server, stream.StreamId);
                        }
                    }
                }
            }
        }

        #region Подготовка к записи/воспроизведению

        public void InitializeSession(Data sourceData)
        {
            // Each call replaces the native session, so selection removals and encryption settings
            // made on the old one must be applied again afterwards.
            if (_session != null)
                _session.Dispose();

            _session = new Clt.ArchiveBackup.ArchiveBackupSession();
            _session.SetPath(ExportFolder);
            _session.SetLogin(_connectionArgs.Username, _connectionArgs.Password, _connectionArgs.TwoFactorAuthToken);
            _session.SetCloudConnectionData(_connectionArgs.GetCloudConnectionData());
            // Only tracks whose catalogue entry maps to a selected Track are sent, together with
            // the current StartTime and EndTime.
            ArchiveBackupTracks archiveBackupTracks =
                GetArchiveBackupTracks((sourceData.Objects.OfType<Track>()).ToList());
            _session.SetArchiveBackupTracks(archiveBackupTracks, StartTime, EndTime);
            // Progress stays null until the next UpdateProgress.
            _progress = null;
        }

        /// <summary>
        /// Requires InitializeSession, or the restoring constructor, to have created the native
        /// session first.
        /// </summary>
        public void PrepareForDownload()
        {
            _session.SetPath(ExportFolder);
            _session.SetEncryptionPassword(ArchivePassword);
            _session.SetEncryptionPasswordHint(ArchivePasswordHint);
            _session.SetEncryptionCipher(EncryptionCipher);
        }


        private CentralServer.ArchiveBackupTracks GetArchiveBackupTracks(
            IList<Track> tracks)
        {
            // Every server is kept, but only tracks marked selected are copied. For example, with
            // three catalogue tracks of which two are selected, two are sent.
            Dictionary<int, CentralServer.ArchiveBackupTracks.Server> servers = _archiveBackupTracks.Servers.ToDictionary(x => x.Id, x => x);
            var archiveBackupTracks = new CentralServer.ArchiveBackupTracks();
            foreach (CentralServer.ArchiveBackupTracks.Server server in _archiveBackupTracks.Servers)
            {
                archiveBackupTracks.Servers.Add(server);
            }

            foreach (CentralServer.ArchiveBackupTracks.ArchiveTrack archiveTrack in _archiveBackupTracks.ArchiveTracks)
            {
                // Single throws when no Track, or more than one, matches the channel guid and
                // server connection string. The indexer throws when a track's ServerId has no
                // server.
                if (tracks.Single(x => x.Channel.Guid == archiveTrack.Id &&
                                       x.Server == servers[archiveTrack.ServerId].ConnectionData).IsSelected)
                    archiveBackupTracks.ArchiveTracks.Add(archiveTrack);
            }

            return archiveBackupTracks;
        }

        public CentralServer.ArchiveBackupTracks GetArchiveBackupTracks()
        {
            // Returns the shared catalogue itself, so changes made by callers also reach SaveTask.
            return _archiveBackupTracks;
        }
        #endregion
        #region Обработка событий

        [TracingIgnoreStackFrame]
        public void UpdateProgress()
        {
            // Reads the field once, so the null check and GetProgress use the same session even if
            // InitializeSession replaces it meanwhile.
            Clt.ArchiveBackup.ArchiveBackupSession session = _session;
            if (session == null)
                throw new InvalidOperationException("No session");

            SessionProgress progress = session.GetProgress();
            _progress = new ClientPogress(progress) {TaskKind = _taskKind};
            // While the portable player is being copied, the status is forced to ArchiveCreated
            // whatever the native session reports.
            if(_taskKind == TaskKind.CopyPortablePlayer)
                _progress.Status = SessionProgressStatus.ArchiveCreated;
            _progress.Trace("UpdateProgress");
            var eventArgs = new SessionProgressEventArgs(_progress);
            OnUpdated(eventArgs);
        }

        private void OnUpdated(SessionProgressEventArgs e)
        {
            // Copying the delegate first keeps a concurrent unsubscribe from leaving a null
            // handler between the check and the call.
            EventHandler<SessionProgressEventArgs> handler = Updated;
            if (handler != null) handler(this, e);
        }

        #endregion

        #region Saving task

        public bool SaveTask()
        {
            if (_session == null)
                return false;

            // The serialized progress is what the restoring constructor passes back through
            // SetSerializedProgress to resume.
            string progress = _session.GetSerializedProgress();
            // ArchiveBackupTask has no password field, so the archive password must be supplied
            // again when the task is restored.
            var task = new ArchiveBackupTask
                           {
                               Username = _connectionData.User,
                               Server = _connectionData.Host,
                               ConnectionData = _connectionData,
                               StartTime = StartTime,
                               EndTime = EndTime,
                               ExportFolder = ExportFolder,
                               Progress = progress,
                               ArchiveBackupTracks = _archiveBackupTracks
                           };
            string xml = task.SerializeXml();
            try
            {
                // Any directory or write failure is swallowed and reported as false.
                Directory.CreateDirectory(ConfigurationDirectory.GetDir());
                System.IO.File.WriteAllText(Path.Combine(ConfigurationDirectory.GetDir(), _file), xml);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static bool RemoveTask()
        {
            string file = Path.Combine(ConfigurationDirectory.GetDir(), _file);
            try
            {
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                }
                // A file that is already absent also counts as a successful removal.
                return true;
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// The same file name serves saving, loading and removal, so only one pending task exists
        /// per configuration folder.
        /// </summary>
        private static readonly String _file = "backupTask.xml";

        public static ArchiveBackupTask LoadArchiveBackupTask()
        {
            string dir = ConfigurationDirectory.GetDir();
            if (String.IsNullOrWhiteSpace(dir))
                return null;

            string file = Path.Combine(dir, _file);

            if (!System.IO.File.Exists(file))
                return null;

            try
            {
                string s = System.IO.File.ReadAllText(file);
                var workspace = s.DeserializeXml<ArchiveBackupTask>();
                // A task file without ConnectionData gets one built from the saved Username and
                // Server. An unreadable or malformed file yields null.
                if(workspace.ConnectionData == null)
                    workspace.ConnectionData = new ConnectionData{User = workspace.Username, ServerName = workspace.Server};
                return workspace;
            }
            catch
            {
            }
            return null;
        }

        internal static class ConfigurationDirectory
        {
            #region Public methods

            /// <summary>
            /// Resolved once and cached. The path is LocalApplicationData plus company (spaces
            /// replaced by underscores) and product name from the entry assembly's version info (the wizard's own
            /// assembly when the process has no entry assembly).
            /// Without a company name it is LocalApplicationData alone.
            /// </summary>
            public static string GetDir()
            {
                // The cache is filled without locking, so concurrent first calls may each compute
                // the same path.
                if (String.IsNullOrEmpty(_dir))
                {
                    _versionInfo = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
                    _dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (!String.IsNullOrEmpty(_versionInfo.CompanyName))
                    {
                        // A company name such as "A B" becomes the folder "A_B". The product name
                        // is given a trailing backslash.
                        _dir = Path.Combine(_dir, _versionInfo.CompanyName.Replace(" ", "_"), _versionInfo.ProductName + "\\");
                    }
                }
                return _dir;
            }
            #endregion
            #region Private fields

            private static string _dir;
            private static FileVersionInfo _versionInfo;
            #endregion
        }

        #endregion
    }
}

// Stand-in for the native archive backup engine (Clt.ArchiveBackup) of the central server's client: it asks the
// stand-in server (ServerData.cs) for the recorded files of the chosen tracks and time range, reports their real
// sizes as statistics, and copies them into the backup folder with progress, stop and resume (GetSerializedProgress
// and SetSerializedProgress). With a cipher set, each file is written AES-encrypted under a key derived from the
// password; the serialized progress keeps a salt, a check value and the password hint.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CentralServer;
using CentralServer.StandIn;
using CYNOTEC;

namespace Clt.ArchiveBackup
{
    public enum SessionProgressStatus
    {
        None = 0,
        Preparation = 1,
        Preparation_Query = 2,
        Preparation_AllocateResources = 3,
        Preparation_AllocateResources_Download = 4,
        Done = 5,
        StopRequired = 6,
        Stoping = 7,
        Stoped = 8,
        Stopped = Stoped,
        ArchiveCreated = 9
    }

    public enum TrackProgressStatus
    {
        InQueue = 0,
        InProgress = 1,
        Complete = 2,
        Statistics = 3
    }

    public class FileProgress
    {
        public string MdatFileName { get; set; }
        public string MixtFileName { get; set; }
        public ulong OffsetFrom { get; set; }
        public ulong OffsetTo { get; set; }
        public ulong TotalSize { get; set; }
        public ulong ProcessedSize { get; set; }
        public int hResult { get; set; }
    }

    public class StreamProgress
    {
        public string Id { get; set; }
        public string TrackGuid { get; set; }
        public string Server { get; set; }
        public RecordingStreamTypes Type { get; set; }
        public bool Enabled { get; set; }
        public ulong TotalSize { get; set; }
        public ulong ProcessedSize { get; set; }
        public int hResult { get; set; }
        public List<FileProgress> Files { get; set; } = new List<FileProgress>();
    }

    public class TrackProgress
    {
        public string Guid { get; set; }
        public string Title { get; set; }
        public string Server { get; set; }
        public TrackProgressStatus Status { get; set; }
        public int hResult { get; set; }
    }

    public class SessionProgress
    {
        public SessionProgressStatus Status { get; set; }
        public ulong TotalSize { get; set; }
        public ulong ProcessedSize { get; set; }
        public int hResult { get; set; }
        public List<TrackProgress> Tracks { get; set; } = new List<TrackProgress>();
        public List<StreamProgress> Streams { get; set; } = new List<StreamProgress>();
    }

    /// <summary>What GetSerializedProgress writes: the progress with the time range and the encryption check.</summary>
    public class SerializedSession
    {
        public SessionProgress Progress { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public EncryptionCipher Cipher { get; set; }
        public string Salt { get; set; }
        public string Check { get; set; }
        public string Hint { get; set; }
    }

    public class ArchiveBackupSession : IDisposable
    {
        private const int ChunkSize = 16 * 1024;
        private readonly object _lock = new object();
        private SessionProgress _progress = new SessionProgress();
        private string _user;
        private string _password;
        private string _path;
        private DateTime _from;
        private DateTime _to;
        private string _encryptionPassword;
        private string _hint;
        private EncryptionCipher _cipher;
        private string _salt;
        private string _check;
        private Task _operation = Task.FromResult(0);
        private volatile bool _stopRequested;

        public void SetLogin(string user, string password, string twoFactorAuthToken)
        {
            _user = user;
            _password = password;
        }

        /// <summary>A cloud connection reaches the same servers through the cloud relay; here the servers are local.</summary>
        public void SetCloudConnectionData(CloudConnectionData cloudConnectionData)
        {
        }

        public void SetPath(string path) => _path = path;

        public void SetEncryptionPassword(string password) => _encryptionPassword = password;

        public void SetEncryptionPasswordHint(string hint) => _hint = hint;

        public void SetEncryptionCipher(EncryptionCipher cipher) => _cipher = cipher;

        /// <summary>Sets the tracks to back up (one per channel and server) and the time range, in server time.</summary>
        public void SetArchiveBackupTracks(ArchiveBackupTracks tracks, DateTime from, DateTime to)
        {
            var servers = tracks.Servers.ToDictionary(x => x.Id);
            lock (_lock)
            {
                _from = from;
                _to = to;
                _progress = new SessionProgress
                {
                    Tracks = tracks.ArchiveTracks.Select(x => new TrackProgress
                    {
                        Guid = x.Id, Title = x.Title, Server = servers[x.ServerId].ConnectionData, Status = TrackProgressStatus.InQueue
                    }).ToList()
                };
            }
        }

        public void RemoveTrack(string server, string guid)
        {
            lock (_lock)
            {
                _progress.Tracks.RemoveAll(x => x.Server == server && x.Guid == guid);
                _progress.Streams.RemoveAll(x => x.Server == server && x.TrackGuid == guid);
                Recalculate();
            }
        }

        public void RemoveStream(string server, string streamId)
        {
            lock (_lock)
            {
                _progress.Streams.RemoveAll(x => x.Server == server && x.Id == streamId);
                Recalculate();
            }
        }

        /// <summary>A copy of the current progress.</summary>
        public SessionProgress GetProgress()
        {
            lock (_lock)
                return Clone(_progress);
        }

        public void RequestStatistic() => Run(CollectStatistics);

        public void RequestCreateFiles() => Run(CreateFiles);

        public void RequestDownload() => Run(Download);

        public void RequestStop()
        {
            lock (_lock)
            {
                if (_operation.IsCompleted)
                {
                    _progress.Status = SessionProgressStatus.Stoped;
                    return;
                }
                _stopRequested = true;
                _progress.Status = SessionProgressStatus.StopRequired;
            }
        }

        public void WaitForOperationEnd()
        {
            try
            {
                _operation.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        public string GetSerializedProgress()
        {
            var state = new SerializedSession
            {
                Progress = GetProgress(), From = _from, To = _to, Cipher = _cipher, Salt = _salt, Check = _check, Hint = _hint
            };
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                new XmlSerializer(typeof(SerializedSession)).Serialize(writer, state);
                return writer.ToString();
            }
        }

        /// <summary>Takes up a session saved by GetSerializedProgress; a later RequestDownload copies what is left.</summary>
        public void SetSerializedProgress(string progress)
        {
            var state = Deserialize(progress);
            lock (_lock)
            {
                _progress = state.Progress;
                _from = state.From;
                _to = state.To;
                _cipher = state.Cipher;
                _salt = state.Salt;
                _check = state.Check;
                _hint = state.Hint;
                _progress.Status = SessionProgressStatus.Preparation_Query;
            }
        }

        /// <summary>Whether the password opens the backup the serialized progress describes; an unencrypted backup takes any.</summary>
        public static bool IsEncryptionPasswordValid(string folder, string progress, string password, out string hint)
        {
            var state = Deserialize(progress);
            hint = state.Hint;
            if (state.Cipher == EncryptionCipher.None)
                return true;
            return !string.IsNullOrEmpty(password) && DeriveCheck(password, state.Salt) == state.Check;
        }

        public void Dispose()
        {
            RequestStop();
            WaitForOperationEnd();
        }

        private static SerializedSession Deserialize(string progress)
        {
            using (var reader = new StringReader(progress))
                return (SerializedSession)new XmlSerializer(typeof(SerializedSession)).Deserialize(reader);
        }

        private void Run(Action<CancellationToken> operation)
        {
            lock (_lock)
            {
                if (!_operation.IsCompleted)
                    throw new InvalidOperationException("An operation is running");
                _stopRequested = false;
                _progress.hResult = 0;
                _operation = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        operation(CancellationToken.None);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception e)
                    {
                        lock (_lock)
                            _progress.hResult = e is CSException ? e.HResult : e.HResult != 0 ? e.HResult : unchecked((int)0x80004005);
                    }
                    finally
                    {
                        lock (_lock)
                        {
                            if (_stopRequested)
                                _progress.Status = SessionProgressStatus.Stoped;
                        }
                    }
                }, TaskCreationOptions.LongRunning);
            }
        }

        private void CheckStop()
        {
            if (!_stopRequested)
                return;
            lock (_lock)
                _progress.Status = SessionProgressStatus.Stoping;
            throw new OperationCanceledException();
        }

        /// <summary>Signs in at the server of the address and returns its data and the archive server that answers there.</summary>
        private ServerData Connect(string address, out ServerData.ArchiveServer server)
        {
            var folder = ServerData.Resolve(address);
            if (folder == null)
                throw new CSException(CSException.E_HOST_NOT_FOUND);
            var data = ServerData.Load(folder);
            var user = data.Users.FirstOrDefault(x => string.Equals(x.Name, _user, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != (_password ?? string.Empty))
                throw new CSException(CSException.E_LOGON_FAILURE);
            server = data.FindServer(address);
            if (server == null)
                throw new CSException(CSException.E_HOST_NOT_FOUND);
            return data;
        }

        private void CollectStatistics(CancellationToken token)
        {
            List<TrackProgress> tracks;
            lock (_lock)
            {
                _progress.Status = SessionProgressStatus.Preparation;
                _progress.Streams.Clear();
                tracks = _progress.Tracks.ToList();
            }
            foreach (var track in tracks)
            {
                CheckStop();
                lock (_lock)
                    track.Status = TrackProgressStatus.InProgress;
                var data = Connect(track.Server, out var server);
                foreach (RecordingStreamTypes type in Enum.GetValues(typeof(RecordingStreamTypes)))
                {
                    var files = data.GetRecordings(server.Id, track.Guid, type, _from, _to).Select(x =>
                    {
                        var size = (ulong)(new FileInfo(x.MdatPath).Length + new FileInfo(x.MixtPath).Length);
                        return new FileProgress
                        {
                            MdatFileName = Path.GetFileName(x.MdatPath), MixtFileName = Path.GetFileName(x.MixtPath),
                            OffsetFrom = 0, OffsetTo = (ulong)new FileInfo(x.MdatPath).Length, TotalSize = size
                        };
                    }).ToList();
                    if (files.Count == 0)
                        continue;
                    lock (_lock)
                    {
                        _progress.Streams.Add(new StreamProgress
                        {
                            Id = track.Guid + "/" + type, TrackGuid = track.Guid, Server = track.Server, Type = type, Enabled = true,
                            Files = files, TotalSize = (ulong)files.Sum(x => (long)x.TotalSize)
                        });
                        Recalculate();
                    }
                }
                lock (_lock)
                    track.Status = TrackProgressStatus.Statistics;
            }
            lock (_lock)
                _progress.Status = SessionProgressStatus.Done;
        }

        private void CreateFiles(CancellationToken token)
        {
            lock (_lock)
                _progress.Status = SessionProgressStatus.Preparation;
            Directory.CreateDirectory(_path);
            if (_cipher != EncryptionCipher.None)
            {
                if (string.IsNullOrEmpty(_encryptionPassword))
                    throw new CSException(CSException.E_ACCESSDENIED);
                var salt = new byte[16];
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(salt);
                _salt = Convert.ToBase64String(salt);
                _check = DeriveCheck(_encryptionPassword, _salt);
            }
            foreach (var stream in GetProgress().Streams)
            {
                CheckStop();
                Directory.CreateDirectory(GetTargetDirectory(stream));
            }
            File.WriteAllText(Path.Combine(_path, "backup.xml"), GetSerializedProgress());
            lock (_lock)
                _progress.Status = SessionProgressStatus.Preparation_Query;
        }

        private void Download(CancellationToken token)
        {
            lock (_lock)
                _progress.Status = SessionProgressStatus.Preparation_AllocateResources;
            foreach (var track in GetProgress().Tracks)
            {
                CheckStop();
                SetTrackStatus(track, TrackProgressStatus.InProgress);
                var data = Connect(track.Server, out var server);
                List<StreamProgress> streams;
                lock (_lock)
                    streams = _progress.Streams.Where(x => x.Server == track.Server && x.TrackGuid == track.Guid && x.Enabled).ToList();
                foreach (var stream in streams)
                {
                    var directory = GetTargetDirectory(stream);
                    Directory.CreateDirectory(directory);
                    var source = Path.Combine(data.Folder, "archive", server.Id.ToString(CultureInfo.InvariantCulture), stream.TrackGuid, stream.Type.ToString());
                    foreach (var file in stream.Files.Where(x => x.ProcessedSize < x.TotalSize))
                        CopyFile(Path.Combine(source, file.MdatFileName), Path.Combine(source, file.MixtFileName), directory, file, server.BytesPerSecond);
                }
                SetTrackStatus(track, TrackProgressStatus.Complete);
            }
            lock (_lock)
                _progress.Status = SessionProgressStatus.Preparation_AllocateResources_Download;
        }

        private void SetTrackStatus(TrackProgress track, TrackProgressStatus status)
        {
            lock (_lock)
            {
                var current = _progress.Tracks.FirstOrDefault(x => x.Guid == track.Guid && x.Server == track.Server);
                if (current != null)
                    current.Status = status;
            }
        }

        /// <summary>
        /// Copies the mdat and then the mixt file, going on from ProcessedSize; an encrypted file is written anew.
        /// </summary>
        private void CopyFile(string mdat, string mixt, string directory, FileProgress file, int bytesPerSecond)
        {
            if (!File.Exists(mdat) || !File.Exists(mixt))
                throw new CSException(CSException.E_FILE_NOT_FOUND);
            if (_cipher != EncryptionCipher.None)
                UpdateFile(file, 0);
            var mdatLength = (ulong)new FileInfo(mdat).Length;
            var start = file.ProcessedSize;
            if (start < mdatLength)
                CopyPart(mdat, Path.Combine(directory, file.MdatFileName), start, file, 0, bytesPerSecond);
            CopyPart(mixt, Path.Combine(directory, file.MixtFileName), file.ProcessedSize - mdatLength, file, mdatLength, bytesPerSecond);
        }

        private void CopyPart(string source, string target, ulong offset, FileProgress file, ulong before, int bytesPerSecond)
        {
            using (var input = File.OpenRead(source))
            using (var output = OpenTarget(target, offset))
            {
                input.Seek((long)offset, SeekOrigin.Begin);
                var buffer = new byte[bytesPerSecond > 0 ? Math.Min(ChunkSize, Math.Max(1, bytesPerSecond / 10)) : ChunkSize];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    CheckStop();
                    output.Write(buffer, 0, read);
                    offset += (ulong)read;
                    UpdateFile(file, before + offset);
                    if (bytesPerSecond > 0)
                        Thread.Sleep((int)(read * 1000L / bytesPerSecond));
                }
            }
        }

        private Stream OpenTarget(string target, ulong offset)
        {
            if (_cipher == EncryptionCipher.None)
            {
                var stream = new FileStream(target, offset == 0 ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write);
                stream.SetLength((long)offset);
                stream.Seek((long)offset, SeekOrigin.Begin);
                return stream;
            }
            var output = new FileStream(target, FileMode.Create, FileAccess.Write);
            var aes = Aes.Create();
            aes.KeySize = 256;
            using (var key = new Rfc2898DeriveBytes(_encryptionPassword, Convert.FromBase64String(_salt), 10000))
                aes.Key = key.GetBytes(32);
            aes.GenerateIV();
            output.Write(aes.IV, 0, aes.IV.Length);
            return new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write);
        }

        private void UpdateFile(FileProgress file, ulong processed)
        {
            lock (_lock)
            {
                file.ProcessedSize = processed;
                Recalculate();
            }
        }

        private string GetTargetDirectory(StreamProgress stream)
        {
            var track = _progress.Tracks.FirstOrDefault(x => x.Guid == stream.TrackGuid && x.Server == stream.Server);
            var name = string.Join("_", ((track?.Title ?? stream.TrackGuid) + " " + stream.TrackGuid).Split(Path.GetInvalidFileNameChars()));
            var server = string.Join("_", (stream.Server ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
            return Path.Combine(_path, server, name, stream.Type.ToString());
        }

        private void Recalculate()
        {
            foreach (var stream in _progress.Streams)
            {
                stream.TotalSize = (ulong)stream.Files.Sum(x => (long)x.TotalSize);
                stream.ProcessedSize = (ulong)stream.Files.Sum(x => (long)x.ProcessedSize);
            }
            _progress.TotalSize = (ulong)_progress.Streams.Where(x => x.Enabled).Sum(x => (long)x.TotalSize);
            _progress.ProcessedSize = (ulong)_progress.Streams.Where(x => x.Enabled).Sum(x => (long)x.ProcessedSize);
        }

        private static string DeriveCheck(string password, string salt)
        {
            using (var key = new Rfc2898DeriveBytes(password, Convert.FromBase64String(salt), 10000))
            {
                key.GetBytes(32);
                return Convert.ToBase64String(key.GetBytes(16));
            }
        }

        private static SessionProgress Clone(SessionProgress progress)
        {
            return new SessionProgress
            {
                Status = progress.Status, TotalSize = progress.TotalSize, ProcessedSize = progress.ProcessedSize, hResult = progress.hResult,
                Tracks = progress.Tracks.Select(x => new TrackProgress { Guid = x.Guid, Title = x.Title, Server = x.Server, Status = x.Status, hResult = x.hResult }).ToList(),
                Streams = progress.Streams.Select(x => new StreamProgress
                {
                    Id = x.Id, TrackGuid = x.TrackGuid, Server = x.Server, Type = x.Type, Enabled = x.Enabled, TotalSize = x.TotalSize,
                    ProcessedSize = x.ProcessedSize, hResult = x.hResult,
                    Files = x.Files.Select(f => new FileProgress
                    {
                        MdatFileName = f.MdatFileName, MixtFileName = f.MixtFileName, OffsetFrom = f.OffsetFrom, OffsetTo = f.OffsetTo,
                        TotalSize = f.TotalSize, ProcessedSize = f.ProcessedSize, hResult = f.hResult
                    }).ToList()
                }).ToList()
            };
        }
    }
}

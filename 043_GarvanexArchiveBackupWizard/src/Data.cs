/*
 * Holds an archive backup session as a tree of channels, per-server tracks, streams and files,
 * plus a separate folder hierarchy, and rolls sizes and counts up that tree. Fill seeds channels
 * and tracks from a track listing. Update merges a progress report into the tree, creating any
 * missing nodes. Recalcualte then derives per-track, per-channel and overall totals from the
 * stream and file values that Update stored. Every node created is also put in Objects. Reset
 * clears channels, Objects and the three aggregate sizes, but leaves Folders, Session and both
 * file counts untouched.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Clt.ArchiveBackup;
using Clt.DomainResources;

namespace Garvanex.ArchiveBackupWizard
{
    public class Data
    {
        public ArchiveBackupSession Session;
        /// <summary>
        /// Flat set of every Channel, Track, Stream and File made by Fill or Update; entries are
        /// only ever removed by Reset.
        /// </summary>
        public readonly ISet<object> Objects = new HashSet<object>();
        public readonly List<Channel> Channels = new List<Channel>();
        public readonly List<Folder> Folders = new List<Folder>();
        /// <summary>
        /// Only Recalcualte sets the two file counts; Reset does not zero them.
        /// </summary>
        public int CompletedFilesCount;
        public ulong ProcessedSize;
        public int SelectedFilesCount;
        public ulong SelectedSize;
        public ulong TotalSize;

        public void Reset()
        {
            TotalSize = 0;
            SelectedSize = 0;
            ProcessedSize = 0;
            Channels.Clear();
            Objects.Clear();
        }

        public void CreateFolders(ArchiveBackupSession session)
        {
            // Folders is rebuilt from scratch each call, so a null session leaves it empty.
            Folders.Clear();
            if (session == null) return;
            // ToDictionary throws if two visual groups share an Id.
            var folders = session.GetResources()
                .Where(x => x.Type == ResourceType.VisualGroup)
                .Select(visualGroup => new Folder
                {
                    Title = visualGroup.Title,
                    Id = visualGroup.Id,
                })
                .ToDictionary(folder => folder.Id);

            // A folder is nested under a parent only when that parent is also a visual group;
            // relations to other resource types are skipped. A folder with two such parents is
            // added under both.
            foreach (var kv in folders)
            {
                Folder folder = kv.Value;
                foreach (Relation relation in session.GetRelations().Where(x => x.ChildId == folder.Id))
                {
                    if (folders.TryGetValue(relation.ParentId, out Folder parent))
                    {
                        parent.Folders.Add(folder);
                    }
                }
            }

            // Folders receives every folder, nested ones included, so the list is flat and the
            // hierarchy lives only in each Folder's own Folders list.
            foreach (var kv in folders)
            {
                Folders.Add(kv.Value);
            }
        }

        public void Fill(ArchiveBackupTracks archiveBackupTracks)
        {
            if (archiveBackupTracks == null) return;
            // Throws on duplicate server Ids; the indexer below throws if a track names a server
            // absent from Servers.
            var serversDictionary = archiveBackupTracks.Servers.ToDictionary(x => x.Id, x => x);
            foreach (ArchiveBackupTracks.ArchiveTrack archiveTrack in archiveBackupTracks.ArchiveTracks)
            {
                // SingleOrDefault throws if two channels already share this Guid.
                Channel channel = Channels.SingleOrDefault(x => x.Guid == archiveTrack.Id);
                if (channel == null)
                {
                    channel = new Channel(archiveTrack.Id, archiveTrack.Title);
                    Channels.Add(channel);
                    Objects.Add(channel);
                }

                ArchiveBackupTracks.Server server = serversDictionary[archiveTrack.ServerId];
                // Within a channel, tracks are told apart by server connection data, so one
                // channel Id reported on two servers gives one Channel holding two Tracks.
                Track track = channel.Tracks.SingleOrDefault(x => x.Server == server.ConnectionData);
                if (track == null)
                {
                    track = new Track(channel, server.ConnectionData);
                    channel.Tracks.Add(track);
                    Objects.Add(track);
                }
            }
        }

        public void Update(SessionProgress progress)
        {
            // Tracks are merged before streams because the stream lookups use Single, which throws
            // unless the channel and track already exist, from this report or an earlier call.
            if (progress == null) return;

            foreach (TrackProgress trackProgress in progress.Tracks)
            {
                Channel channel = Channels.SingleOrDefault(x => x.Guid == trackProgress.Guid);
                if (channel == null)
                {
                    channel = new Channel(trackProgress.Guid, trackProgress.Title);
                    Channels.Add(channel);
                    Objects.Add(channel);
                }

                Track track = channel.Tracks.SingleOrDefault(x => x.Server == trackProgress.Server);
                if (track == null)
                {
                    track = new Track(channel, trackProgress.Server);
                    channel.Tracks.Add(track);
                    Objects.Add(track);
                }

                track.HResult = trackProgress.hResult;
                track.Status = trackProgress.Status;
            }

            foreach (StreamProgress streamProgress in progress.Streams)
            {
                Channel channel = Channels.Single(x => x.Guid == streamProgress.TrackGuid);
                Track track = channel.Tracks.Single(x => x.Server == streamProgress.Server);
                Stream stream = track.Streams.SingleOrDefault(x => x.StreamId == streamProgress.Id);
                if (stream == null)
                {
                    stream = new Stream(track, streamProgress.Id, streamProgress.Type);
                    track.Streams.Add(stream);
                    Objects.Add(stream);
                }

                stream.TotalSize = streamProgress.TotalSize;
                // SelectedSize is copied from TotalSize, so a stream counts as wholly selected or
                // not at all.
                stream.SelectedSize = streamProgress.TotalSize;
                stream.ProcessedSize = streamProgress.ProcessedSize;
                stream.HResult = streamProgress.hResult;
                // Parent flags are only ever set to true here, so disabling a stream later leaves
                // its track and channel marked selected.
                stream.IsSelected = streamProgress.Enabled;
                if (stream.IsSelected)
                {
                    stream.Track.IsSelected = true;
                    stream.Track.Channel.IsSelected = true;
                }

                foreach (FileProgress fileProgress in streamProgress.Files)
                {
                    // A file is identified by its pair of file names within its stream.
                    File file = stream.Files.SingleOrDefault(x =>
                        x.MdatFileName == fileProgress.MdatFileName && x.MixtFileName == fileProgress.MixtFileName);
                    if (file == null)
                    {
                        file = new File(stream, fileProgress.MdatFileName, fileProgress.MixtFileName);
                        stream.Files.Add(file);
                        Objects.Add(file);
                    }

                    file.OffsetFrom = fileProgress.OffsetFrom;
                    file.OffsetTo = fileProgress.OffsetTo;
                    file.ProcessedSize = fileProgress.ProcessedSize;
                    file.TotalSize = fileProgress.TotalSize;
                    file.HResult = fileProgress.hResult;
                    file.SelectedSize = fileProgress.TotalSize;
                    // File selection follows the stream's Enabled flag; there is no per-file flag.
                    file.IsSelected = streamProgress.Enabled;
                    if (file.IsSelected)
                    {
                        stream.IsSelected = true;
                        stream.Track.IsSelected = true;
                        stream.Track.Channel.IsSelected = true;
                    }
                }
            }
        }

        public void Recalcualte()
        {
            // Recalcualte must run after Update, since it reads the file and stream values Update
            // stored and does not change stream sizes.
            ProcessedSize = 0;
            TotalSize = 0;
            SelectedSize = 0;

            CompletedFilesCount = 0;
            SelectedFilesCount = 0;

            foreach (Channel channel in Channels)
            {
                channel.ProcessedSize = 0;
                channel.TotalSize = 0;
                channel.SelectedSize = 0;

                foreach (Track track in channel.Tracks)
                {
                    track.SelectedSize = 0;
                    track.TotalSize = 0;
                    track.ProcessedSize = 0;

                    foreach (Stream stream in track.Streams)
                    {
                        foreach (File file in stream.Files)
                        {
                            // A file with SelectedSize 0 counts as completed; one with 50
                            // processed of 100 does not.
                            file.IsCompleted = file.ProcessedSize >= file.SelectedSize;
                            // Only selected files are counted here.
                            if (file.IsSelected)
                            {
                                SelectedFilesCount++;
                                if (file.IsCompleted)
                                {
                                    CompletedFilesCount++;
                                }
                            }
                        }

                        // Total and processed sizes include unselected streams, and only
                        // SelectedSize is filtered. With stream A selected at 100 and stream B
                        // unselected at 40, the track gets TotalSize 140 and SelectedSize 100.
                        track.TotalSize += stream.TotalSize;
                        track.ProcessedSize += stream.ProcessedSize;
                        if (stream.IsSelected)
                        {
                            track.SelectedSize += stream.SelectedSize;
                        }
                        // All returns true on an empty list, so a stream with no files, or a track
                        // with no streams, counts as completed.
                        stream.IsCompleted = stream.Files.All(x => x.IsCompleted);
                    }

                    channel.TotalSize += track.TotalSize;
                    channel.ProcessedSize += track.ProcessedSize;
                    if (track.IsSelected)
                    {
                        channel.SelectedSize += track.SelectedSize;
                    }
                    track.IsCompleted = track.Streams.All(x => x.IsCompleted);
                }

                // The overall totals repeat the same rule one level up: every channel adds to
                // TotalSize and ProcessedSize, but only selected channels add to SelectedSize.
                TotalSize += channel.TotalSize;
                ProcessedSize += channel.ProcessedSize;
                if (channel.IsSelected)
                {
                    SelectedSize += channel.SelectedSize;
                }
            }
        }
    }
}

/*
 * Drives the wizard's download page. It runs the session's portable-player copy, file creation and
 * download as awaited steps, and polls session progress with a timer while a step runs. Each
 * session Updated event is turned into a refreshed Data model and a tree of table rows: folders,
 * channels, tracks, streams, files. Enter subscribes to Updated and Exit stops and unsubscribes.
 * Start clears all state and runs CreateFiles, which chains into DownloadAsync on success, while
 * Continue goes straight to DownloadAsync. The download result decides whether the wizard moves to
 * the Completed flow, fails, or stays stopped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Trace = Ralsavel.Diagnostics.Trace;
using SessionProgressStatus = Clt.ArchiveBackup.SessionProgressStatus;

namespace Garvanex.ArchiveBackupWizard
{
    public class DownloadProgressViewModel : ValidatableViewModel, IUpdate
    {
        /// <summary>
        /// Enabled only while CreateFiles or DownloadAsync is awaiting a session step; each tick
        /// just asks the session to update its progress.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 250, Enabled = false };
        private readonly ArchiveBackupViewModel _wizard;
        private readonly Data _data;
        /// <summary>
        /// Every channel, track, stream and file that already has rows; a later update adds rows
        /// only for objects not yet in this set.
        /// </summary>
        private readonly ISet<DataObject> _uniqueItems = new HashSet<DataObject>();
        /// <summary>
        /// False from Start until file creation succeeds or Continue runs; true once downloading
        /// begins.
        /// </summary>
        public bool CanCancel;

        /// <summary>
        /// Stopwatch time after which UpdateData may save the session again.
        /// </summary>
        private TimeSpan _saveTime;
        /// <summary>
        /// Non-null only while DownloadAsync runs; UpdateData treats null as "no periodic saving".
        /// </summary>
        private Stopwatch _stopwatch;
        private List<FolderItem> _folderItems;
        /// <summary>
        /// Folder rows already added to Table, so each folder appears once.
        /// </summary>
        private readonly HashSet<BaseTableItem> _usedFolderItems = new HashSet<BaseTableItem>();

        public DownloadProgressViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.SilentExt;

            _wizard = wizard;
            _data = new Data();
            _data.CreateFolders(wizard.Session);
            _folderItems = new List<FolderItem>();

            Table = new ItemTable();
            this._timer.Tick += new EventHandler(this._timer_Tick);
        }

        [NotifyPropertyChanged(false)]
        public bool IsBusy => _timer.Enabled;

        [NotifyPropertyChanged(false)]
        public double Progress
        {
            get
            {
                // Percentage from 0 to 100. During preparation or query it uses the file count, so
                // 3 of 12 files gives 25.0. During resource allocation it uses bytes. A zero total
                // and any other status give 0.
                switch (_wizard.Session.Progress.Status)
                {
                case SessionProgressStatus.Preparation:
                case SessionProgressStatus.Preparation_Query:
                    return _data.SelectedFilesCount == 0 ? 0 : _data.CompletedFilesCount * 100.0 / _data.SelectedFilesCount;

                case SessionProgressStatus.Preparation_AllocateResources:
                case SessionProgressStatus.Preparation_AllocateResources_Download:
                    return _data.SelectedSize == 0 ? 0 : _data.ProcessedSize * 100.0 / _data.SelectedSize;

                default:
                    return 0;
                }
                }
        }

        [NotifyPropertyChanged(false)]
        public string ProgressText
        {
            get
            { 
                var s = this._wizard.Session.Progress.Status;
                var kind = this._wizard.Session.Progress.TaskKind;
                // Only the Session task kind gets phase-specific text. Its ratios are fractions
                // from 0 to 1, not percentages, so 3 of 12 passes 0.25. Session statuses outside
                // the listed cases fall through to the generic working text.
                if (kind == TaskKind.Session)
                {
                    switch (s)
                    {
                        case SessionProgressStatus.Preparation:
                        case SessionProgressStatus.Preparation_Query:
                            return string.Format(Properties.Resources.DownloadProgressViewModel_ProgressText_Creating_files_Format, _data.CompletedFilesCount,
                                _data.SelectedFilesCount, _data.SelectedFilesCount == 0 ? 0 : (double)_data.CompletedFilesCount / _data.SelectedFilesCount);

                        case SessionProgressStatus.Preparation_AllocateResources:
                        case SessionProgressStatus.Preparation_AllocateResources_Download:
                            return string.Format(Properties.Resources.DownloadProgressViewModel_ProgressText_Downloading_files_Format,
                                _data.ProcessedSize.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter),
                                _data.SelectedSize.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter),
                                _data.SelectedSize == 0 ? 0 : (double)_data.ProcessedSize / _data.SelectedSize);

                        case SessionProgressStatus.Stoping:
                            return Properties.Resources.DownloadProgressViewModel_ProgressText_Stopping;
                        case SessionProgressStatus.Stoped:
                            return Properties.Resources.DownloadProgressViewModel_ProgressText_Stopped;
                    }
                }
                else if (kind == TaskKind.CopyPortablePlayer)
                {
                    return Properties.Resources.DownloadProgressViewModel_ProgressText_Copying_portable_player_files;
                }

                return Properties.Resources.DownloadProgressViewModel_ProgressText_Working;
        }
        }

        public ItemTable Table { get; }

        #region IUpdateInterface

        /// <summary>
        /// The argument is ignored; any change just triggers the base update.
        /// </summary>
        public void Update(DataObject o)
        {
            base.Update();
        }

        public bool CanCheck(DataObject o)
        {
            return true;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Resumes downloading without the file creation step and enables cancelling first.
        /// </summary>
        public void Continue()
        {
            Trace.Write("");

            CanCancel = true;
            DownloadAsync();
        }

        /// <summary>
        /// Requests progress right away instead of waiting for the timer, which runs only during a
        /// step.
        /// </summary>
        public void Enter()
        {
            Trace.Write("");

            _wizard.Session.Updated += _session_Updated;
            _wizard.Session.UpdateProgress();
        }

        public void Exit()
        {
            Trace.Write("");

            // Stop runs while the handler is still subscribed.
            Stop();

            _wizard.Session.Updated -= _session_Updated;
        }

        /// <summary>
        /// The row and tracking sets must be cleared together. UpdateData relies on _uniqueItems
        /// and _usedFolderItems to know which rows exist, so stale entries would suppress rows for
        /// the new run.
        /// </summary>
        public void Start()
        {
            Trace.Write("");

            CanCancel = false;

            Table.Items.Clear();
            _uniqueItems.Clear();
            _data.Reset();
            _usedFolderItems.Clear();
            _saveTime = TimeSpan.Zero;

            _wizard.Session.PrepareForDownload();
            _wizard.Session.UpdateProgress();
            CreateFiles();
        }

        /// <summary>
        /// Returns true on every path. Progress is refreshed first so the status check is current.
        /// A hard stop is skipped when the status is already Preparation_AllocateResources_Download
        /// or Stoped.
        /// </summary>
        public bool Stop()
        {
            Trace.Write("");
            
            this._wizard.Session.UpdateProgress();
            if (this._wizard.Session.Progress.Status == SessionProgressStatus.Preparation_AllocateResources_Download ||
                this._wizard.Session.Progress.Status == SessionProgressStatus.Stoped)
            {
                return true;
            }

            _wizard.Session.Stop(hardStop: true);
            return true;
        }

        #endregion

        private void _session_Updated(object sender, ArchiveBackupSession.SessionProgressEventArgs e)
        {
            UpdateData(e.Progress);
            base.Update();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            _wizard.Session.UpdateProgress();
        }



        /// <summary>
        /// The portable player is copied first, and files are created only if that returned hResult
        /// 0. Otherwise the copy result itself reaches the checks below. An exception fails the
        /// wizard and returns, while the finally block still disables the timer. Afterwards a
        /// non-zero hResult fails the wizard, any status other than Preparation_Query stops the
        /// session, and Preparation_Query moves on to downloading.
        /// </summary>
        private async void CreateFiles()
        {
            Trace.Write("Creating files...");

            _wizard.Session.UpdateProgress();

            Clt.ArchiveBackup.SessionProgress res;
            try
            {
                _timer.Enabled = true;
                
                res = await _wizard.Session.CopyPortablePlayerAsync();

                if (res.hResult == 0)
                    res = await _wizard.Session.CreateFilesAsync();
            }
            catch (Exception e)
            {
                Trace.Write("CreateFiles failed with "+e.Message);
                _wizard.Fail(e);
                return;
            }
            finally
            {
                _timer.Enabled = false;
            }
            UpdateState();

            if (res.hResult != 0)
            {
                _wizard.Fail(res.hResult);
            }
            else if (res.Status != SessionProgressStatus.Preparation_Query)
            {
                Stop();
            }
            else
            {
                CanCancel = true;
                _wizard.Session.UpdateProgress();
                DownloadAsync();
            }
        }

        private async void DownloadAsync()
        {
            Trace.Write("Downloading files...");

            Clt.ArchiveBackup.SessionProgress res;
            try
            {
                _timer.Enabled = true;
                // With zero, the first UpdateData during this download saves immediately, since
                // any elapsed time exceeds it.
                _saveTime = TimeSpan.Zero;
                _stopwatch = Stopwatch.StartNew();

                _wizard.Session.UpdateProgress();

                res = await _wizard.Session.DownloadAsync();
                // The session is saved once the download call returns, before the outcome is
                // examined.
                _wizard.SaveSession();
                UpdateState();
            }
            catch (Exception e)
            {
                Trace.Write("Session.DownloadAsync failed with " + e.Message);
                _wizard.Fail(e);
                return;
            }
            finally
            {
                _timer.Enabled = false;
                _stopwatch.Stop();
                // Clearing the stopwatch ends periodic saving in UpdateData.
                _stopwatch = null;
                _wizard.Session.UpdateProgress();

            }

            // Status Preparation_AllocateResources_Download counts as success: the Completed page
            // is filled, the stored task is removed and the flow switches. A non-zero result
            // hResult fails the wizard. Otherwise any status but Stoped fails with the session's
            // own hResult, so a stopped session leaves the page as it is.
            if (res != null && res.Status == SessionProgressStatus.Preparation_AllocateResources_Download)
            {
                _wizard.Completed.SetCompeted();
                ArchiveBackupSession.RemoveTask();

                _wizard.SetFlow(ArchiveBackupFlowKind.Completed);
            }
            else if (res != null && res.hResult != 0)
            {
                _wizard.Fail(res.hResult);
            }
            else if (_wizard.Session.Progress.Status != SessionProgressStatus.Stoped)
            {
                _wizard.Fail(_wizard.Session.Progress.hResult);
            }
        }

        private void UpdateData(ClientPogress progress)
        {
            // A null progress skips the data refresh, but rows are still rebuilt from the current
            // model.
            if (progress != null)
            {
                _data.Update(progress);
                _data.Recalcualte();
            }

            // Saves at most once per 15 seconds of download time. For example, a successful save
            // at 20 s allows the next at 35 s. If SaveSession returns false, _saveTime is
            // unchanged, so the next update retries.
            if (_stopwatch != null 
                && _stopwatch.Elapsed > _saveTime
                && _wizard.SaveSession())
            {
                _saveTime = _stopwatch.Elapsed + TimeSpan.FromSeconds(15);
            }

            for (int iChannel = 0; iChannel < _data.Channels.Count; ++iChannel)
            {
                var dataChannel = _data.Channels[iChannel];

                // A channel may sit under several parent folders; it gets one channel row per
                // parent.
                var parentFolderItems = Utils.GetParentFolderItems(_wizard.Session.GetChannelId(dataChannel.Guid), _folderItems, _wizard.Session).ToList();
                foreach (var folderItem in parentFolderItems.Where(folderItem => folderItem != null))
                {
                    // Only folders not yet used are added, each at most once.
                    foreach (var item in Utils.GetNewFolders(folderItem, _folderItems, _usedFolderItems).Reverse())
                    {
                        if (_usedFolderItems.Add(item))
                            Table.Items.Add(item);
                    }
                }

                // Rows are created only the first time a channel is seen, one per entry in
                // parentFolderItems. Unlike the folder loop above, null entries are not filtered
                // here.
                if (_uniqueItems.Add(dataChannel))
                    foreach (var folderItem in parentFolderItems)
                    {
                        var itemChannel = new ChannelItem(this, dataChannel, folderItem);
                        Table.Items.Add(itemChannel);
                    }

                // Rebuilt on every update, not just the first, so children seen later attach to
                // rows created earlier. A channel under 2 folders with 1 track, 1 stream and 3
                // files yields 2 channel, 2 track, 2 stream and 6 file rows.
                var listItemChannel = parentFolderItems.SelectMany(f => Table.Items.OfType<ChannelItem>().Where(c => c.DataObject == dataChannel && c.ParentId == f)).ToList();

                for (int iTrack = 0; iTrack < dataChannel.Tracks.Count; ++iTrack)
                {
                    var dataTrack = dataChannel.Tracks[iTrack];

                    if (_uniqueItems.Add(dataTrack))
                        foreach (var itemChannel in listItemChannel)
                        {
                            var itemTrack = new TrackItem(this, dataTrack, itemChannel);
                            Table.Items.Add(itemTrack);
                        }

                    // Track rows for this track under each of the channel's rows, found by parent.
                    var listItemTrack = listItemChannel.SelectMany(c => Table.Items.OfType<TrackItem>().Where(e => e.DataObject == dataTrack && e.ParentId == c)).ToList();

                    for (int iStream = 0; iStream < dataTrack.Streams.Count; ++iStream)
                    {
                        var dataStream = dataTrack.Streams[iStream];

                        if (_uniqueItems.Add(dataStream))
                            foreach (var itemTrack in listItemTrack)
                            {
                                var itemStream = new StreamItem(this, dataStream, itemTrack);
                                Table.Items.Add(itemStream);
                            }

                        // Stream rows for this stream under each of the track's rows.
                        var listItemStream = listItemTrack.SelectMany(t => Table.Items.OfType<StreamItem>().Where(c => c.DataObject == dataStream && c.ParentId == t)).ToList();

                        foreach (var dataFile in dataStream.Files)
                        {
                            // A file gets one row per stream row, only on first sight.
                            if (_uniqueItems.Add(dataFile))
                                foreach (var itemStream in listItemStream)
                                {
                                    var itemFile = new FileItem(this, dataFile, itemStream);
                                    Table.Items.Add(itemFile);
                                }
                        }
                    }
                }
            }

            // Refreshed once after all additions rather than per row.
            Table.Refresh();
        }
    }
}

/*
 * Runs a statistics-gathering pass on the wizard's backup session and mirrors its progress into a
 * hierarchical item table. Enter subscribes to the session's Updated event and starts a run.
 * Starting resets the table, data and session, then awaits GetStatisticsAsync while a 250 ms timer
 * keeps calling UpdateProgress. Each Updated event feeds progress into the Data object, and
 * UpdateData adds folder, channel, track and stream rows, using sets so no object gets its rows
 * twice. When the run ends, a Done status advances the wizard and a nonzero hResult fails it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Clt.ArchiveBackup;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.ArchiveBackupWizard.Properties;

namespace Garvanex.ArchiveBackupWizard
{
    public class StatisticProgressViewModel : ValidatableViewModel, IUpdate
    {
        private readonly Data _data;
        /// <summary>
        /// Enabled is set only while GetStatisticsAsync is awaited, and IsBusy, CanGoForward and
        /// both command checks read it as the run flag.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 250, Enabled = false };
        private readonly UiCommand _startCommand;
        private readonly UiCommand _stopCommand;
        private readonly ArchiveBackupViewModel _wizard;
        private int _comepletedCount;
        private int _selectedCount;
        /// <summary>
        /// Channels, tracks and streams that already have rows, so repeated progress updates add
        /// each object's rows only once.
        /// </summary>
        private readonly ISet<DataObject> _uniqueItems = new HashSet<DataObject>();
        /// <summary>
        /// Folder rows already placed in the table, shared with Utils.GetNewFolders so it can tell
        /// which folders are new.
        /// </summary>
        private readonly HashSet<BaseTableItem> _usedFolderItems = new HashSet<BaseTableItem>();
        /// <summary>
        /// Replaced with a new list on every start and passed to the Utils folder helpers.
        /// </summary>
        private List<FolderItem> _folderItems;

        public StatisticProgressViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.Update;
            _wizard = wizard;

            _data = new Data();
            _data.CreateFolders(wizard.Session);

            _startCommand = new UiCommand(new HardCommand(ExecuteStartCommand, CanExecuteStartCommand))
            {
                Text = Properties.Resources.StatisticProgressViewModel_Start
            };
            _stopCommand = new UiCommand(new HardCommand(ExecuteStopCommand, CanExecuteStopCommand))
            {
                Text = Properties.Resources.StatisticProgressViewModel_Stop
            };

            // ProgressCommand switches to the stop command while a run is active and back to start
            // when it finishes.
            ProgressCommand = _startCommand;
            Table = new ItemTable();

            _timer.Tick += _timer_Tick;
        }

        [NotifyPropertyChanged(false)]
        public bool IsBusy
        {
            get { return _timer.Enabled; }
        }

        [NotifyPropertyChanged(false)]
        public UiCommand ProgressCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public string ProgressText
        {
            get
            {
                // The counts are set only in UpdateData, so the text shows the totals from the
                // last progress update.
                return string.Format(
                    IsBusy
                        ? Properties.Resources.StatisticProgressViewModel_ProgressText_Retrieving_streams_Format
                        : Properties.Resources.StatisticProgressViewModel_ProgressText_Stopped_Format,
                    _comepletedCount, _selectedCount);
            }
        }

        public ItemTable Table { get; private set; }

        public void Update(DataObject o)
        {
            Update();
        }

        public bool CanCheck(DataObject o)
        {
            return true;
        }

        public bool CanGoForward()
        {
            // Forward is allowed only once no run is active and at least one track has reached the
            // Statistics status.
            return !_timer.Enabled && _data.Objects.OfType<Track>().Count(x => x.Status == TrackProgressStatus.Statistics) > 0;
        }

        public void Enter()
        {
            // Subscribing before the run starts lets progress reported during it reach UpdateData.
            _wizard.Session.Updated += _session_Updated;
            ExecuteStartCommand();
        }

        public void Exit()
        {
            _wizard.Session.Updated -= _session_Updated;
            _stopCommand.Execute(null);
        }

        public void StepEnter()
        {
        }

        private void _session_Updated(object sender, ArchiveBackupSession.SessionProgressEventArgs e)
        {
            UpdateData(e.Progress);
            Update();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            _wizard.Session.UpdateProgress();
        }

        private bool CanExecuteStartCommand()
        {
            return !_timer.Enabled;
        }

        private bool CanExecuteStopCommand()
        {
            return _timer.Enabled;
        }

        private void ExecuteStartCommand()
        {
            // Resetting first clears the table and re-initialises the session before the request.
            // RequestStatistic returns at its first await with the timer already enabled, so
            // UpdateState runs while IsBusy is true.
            ResetStatisctic();
            RequestStatistic();
            UpdateState();
        }

        private void ExecuteStopCommand()
        {
            _wizard.Session.Stop(true);
            UpdateState();
        }

        /// <summary>
        /// Failures from GetStatisticsAsync are passed to _wizard.Fail, and the early return skips
        /// swapping back to the start command and the final status checks.
        /// </summary>
        private async void RequestStatistic()
        {
            ProgressCommand = _stopCommand;
            Update();

            // Polls once right away instead of waiting for the first timer tick.
            _wizard.Session.UpdateProgress();

            try
            {
                _timer.Enabled = true;
                await _wizard.Session.GetStatisticsAsync();
            }
            catch (Exception e)
            {
                _wizard.Fail(e);
                return;
            }
            finally
            {
                // Runs on success and on failure, so IsBusy and CanGoForward no longer see a run
                // in progress.
                _timer.Enabled = false;
            }

            ProgressCommand = _startCommand;
            Update();

            // A final poll after completion picks up the session's final status before it is
            // checked.
            _wizard.Session.UpdateProgress();

            // The Done check and the hResult check are independent, so both can run after one
            // completion.
            if (_wizard.Session.Progress != null && _wizard.Session.Progress.Status == SessionProgressStatus.Done)
            {
                _wizard.NextCommand.Execute(null);
            }

            if (_wizard.Session.Progress != null && _wizard.Session.Progress.hResult != 0)
            {
                _wizard.Fail(_wizard.Session.Progress.hResult);
            }
        }

        private void ResetStatisctic()
        {
            Table.Items.Clear();
            _uniqueItems.Clear();
            _data.Reset();

            _folderItems = new List<FolderItem>();
            _usedFolderItems.Clear();

            // The session is rebuilt from the channels chosen in the earlier channel-selection
            // step.
            _wizard.Session.InitializeSession(_wizard.ChannelSelection.Data);
        }

        private void UpdateData(SessionProgress progress)
        {
            if (progress != null)
            {
                _data.Update(progress);
                _data.Recalcualte();
            }

            // For example, 10 tracks with 4 in the Statistics status give 4 completed of 10
            // selected.
            _comepletedCount = _data.Objects.OfType<Track>().Count(x => x.Status == TrackProgressStatus.Statistics);
            _selectedCount = _data.Objects.OfType<Track>().Count();

            for (int ii = 0; ii < _data.Channels.Count; ++ii)
            {
                var channel = _data.Channels[ii];

                // One channel can sit under several parent folders and gets a row under each.
                var parentFolderItems =
                    Utils.GetParentFolderItems(_wizard.Session.GetChannelId(channel.Guid), _folderItems, _wizard.Session).ToList();

                foreach (
                    var folderItem in
                        parentFolderItems.Where(folderItem => folderItem != null))
                {
                    var newFolders = Utils.GetNewFolders(folderItem, _folderItems, _usedFolderItems);
                    // Folders are added in the reverse of the order GetNewFolders returns them.
                    // The Add result prevents adding a folder that is already present.
                    foreach (var newFolder in newFolders.Reverse())
                    {
                        if (_usedFolderItems.Add(newFolder))
                        {
                            Table.Items.Add(newFolder);
                        }
                    }
                }

                // Channel rows are created only the first time the channel is seen, one for each
                // parent folder.
                if (_uniqueItems.Add(channel))
                {
                    foreach (var folderItem in parentFolderItems)
                    {
                        var t = new ChannelItem(this, channel, folderItem);
                        Table.Items.Add(t);
                    }
                }
                // Looks up the channel's existing rows, so tracks that appear in later updates
                // attach under rows created earlier.
                var channelItems = parentFolderItems.SelectMany(f => Table.Items.OfType<ChannelItem>().Where(c => c.DataObject == channel && c.ParentId == f)).ToList();

                for (int jj = 0; jj < channel.Tracks.Count; ++jj)
                {
                    var track = channel.Tracks[jj];

                    if (_uniqueItems.Add(track))
                    {
                        foreach (var channelItem in channelItems)
                        {
                            var t = new TrackItem(this, track, channelItem);
                            Table.Items.Add(t);
                        }
                    }

                    // Collects the track's existing rows in the same way, so new streams get a row
                    // under each of them.
                    var trackItems = channelItems.SelectMany(c => Table.Items.OfType<TrackItem>().Where(e => e.DataObject == track && e.ParentId == c)).ToList();

                    foreach (Stream stream in track.Streams)
                    {
                        if (_uniqueItems.Add(stream))
                        {
                            foreach (var trackItem in trackItems)
                            {
                                var t = new StreamItem(this, stream, trackItem);
                                Table.Items.Add(t);
                            }
                        }
                    }
                }
            }

            // The table is refreshed once, after all rows from this update have been added.
            Table.Refresh();
        }
    }
}

/*
 * Holds the state of the channel selection page. The constructor loads start and end times from
 * the wizard session, converted to UI time, and builds a flat item table of folder, channel and
 * track rows from the session's archive backup tracks. When StateChanged fires, the times are
 * converted back to server time, written to the session, and the wizard is updated. Moving forward
 * needs valid input and at least one selected track.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    public class ChannelSelectionViewModel : ValidatableViewModel, IUpdate
    {
        #region Private Fields
        private readonly Data _data;
        private readonly ArchiveBackupViewModel _wizard;

        private List<FolderItem> _folderItems;
        private readonly HashSet<BaseTableItem> _usedFolderItems = new HashSet<BaseTableItem>();
        #endregion

        #region Constructor
        public ChannelSelectionViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.OnChange | ValidationType.OnDataBinding;
            _wizard = wizard;

            StartDateTime = new DateTimeProperty();
            EndDateTime = new DateTimeProperty();

            RegisterSubModel(() => StartDateTime);
            RegisterSubModel(() => EndDateTime);

            // End must be strictly later than start, so equal times fail: start 10:00 and end
            // 10:00 is invalid.
            EndDateTime.AddValidationRule(() => EndDateTime.Time, () => this, x => EndDateTime.Value > StartDateTime.Value, x => Properties.Resources.ChannelSelectionViewModel_End_time_must_be_greater_than_Start_time);

            // The session keeps server time and the page shows UI time;
            // ChannelSelectionViewModel_Updating converts the values back.
            StartDateTime.Value = Garvanex.Shell.Helpers.ConversionHelpers.FromServerToUiTime(_wizard.Session.StartTime);
            EndDateTime.Value = Garvanex.Shell.Helpers.ConversionHelpers.FromServerToUiTime(_wizard.Session.EndTime);

            // Folders are created from the session before the tracks are filled in;
            // PopulateSourceTrackTable then reads both Folders and Channels.
            _data = new Data();
            _data.CreateFolders(wizard.Session);
            _data.Fill(wizard.Session.GetArchiveBackupTracks());

            PopulateSourceTrackTable();

            StateChanged += ChannelSelectionViewModel_Updating;
        }
        #endregion

        #region Properties
        public Data Data { get { return _data; } }
        public DateTimeProperty EndDateTime { get; private set; }
        public DateTimeProperty StartDateTime { get; private set; }
        public ItemTable Table { get; private set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Ignores its argument and runs the parameterless Update.
        /// </summary>
        public void Update(DataObject o)
        {
            Update();
        }

        /// <summary>
        /// Every item may be checked.
        /// </summary>
        public bool CanCheck(DataObject o)
        {
            return true;
        }

        public bool CanGoForward()
        {
            if (!IsValid)
                return false;

            // Only selected items of type Track count, so selecting folder or channel rows alone
            // does not allow moving forward.
            return Table.Items.Count(x => x.ItemType == ItemType.Track && x.IsSelected) > 0;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Pushes the edited times back into the session in server time before asking the wizard to
        /// update.
        /// </summary>
        private void ChannelSelectionViewModel_Updating(object sender, EventArgs e)
        {
            _wizard.Session.StartTime = Garvanex.Shell.Helpers.ConversionHelpers.FromUiToServerTime(StartDateTime.Value);
            _wizard.Session.EndTime = Garvanex.Shell.Helpers.ConversionHelpers.FromUiToServerTime(EndDateTime.Value);

            _wizard.Update();
        }

        private void PopulateSourceTrackTable()
        {
            Table = new ItemTable();
            _folderItems = Utils.CreateFolderItems(_data.Folders, this);

            // Clearing the shared set keeps folders recorded by an earlier run from being treated
            // as already listed.
            _usedFolderItems.Clear();
            foreach (var channel in _data.Channels)
            {
                var folderItems = Utils.GetParentFolderItems(_wizard.Session.GetChannelId(channel.Guid), _folderItems, _wizard.Session).ToList();
                foreach (var folderItem in folderItems.Where(folderItem => folderItem != null))
                {
                    var newFolders = Utils.GetNewFolders(folderItem, _folderItems, _usedFolderItems);
                    // HashSet.Add returns false for a folder already recorded, so each folder row
                    // is added once even when several channels share it.
                    foreach (var folder in newFolders.Reverse())
                    {
                        if (_usedFolderItems.Add(folder))
                            Table.Items.Add(folder);
                    }
                }

                // Unlike the loop above, this one does not skip null entries, so a channel row and
                // its track rows are added for each entry in folderItems.
                foreach (var folderItem in folderItems)
                {
                    var channelItem = new ChannelItem(this, channel, folderItem);
                    // Each channel row comes straight after its folders and is followed by its
                    // tracks.
                    Table.Items.Add(channelItem);

                    foreach (var track in channel.Tracks)
                    {
                        var trackItem = new TrackItem(this, track, channelItem);
                        Table.Items.Add(trackItem);
                    }
                }
            }
        }

        /// <summary>
        /// Always reports success.
        /// </summary>
        public bool Save()
        {
            return true;
        }
        #endregion
    }
}

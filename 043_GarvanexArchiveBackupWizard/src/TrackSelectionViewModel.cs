/*
 * Backs the track-selection step of the archive backup wizard. Enter rebuilds a table of folder,
 * channel, track and stream rows from the session's progress. The page also keeps the destination
 * (location plus folder name), the portable player option and the encryption choice, and Save
 * writes them to the session and user settings. Changes to the location or folder name go through
 * UpdateDestinationFolder, which sets the error strings the validation rules read. The base
 * Updating event is forwarded to the wizard's UpdateState.
 */
namespace Garvanex.ArchiveBackupWizard
{
	using Clt.ArchiveBackup;
	using Garvanex.Infrastructure.Bindings;
	using Garvanex.Infrastructure.Validation;
	using Garvanex.Shell.Helpers;
	using Garvanex.Views.Passwords;
	using CentralServer;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	public class TrackSelectionViewModel : ValidatableViewModel, IUpdate
	{
		private readonly Data _data;
		private readonly SetPasswordDialogViewModel _passVm;
		/// <summary>
		/// Data objects that already have rows, so a channel, track or stream reached again gets no
		/// further rows until Enter clears the set.
		/// </summary>
		private readonly ISet<DataObject> _uniqueItems = new HashSet<DataObject>();
		/// <summary>
		/// Folder rows already in Table.Items; shared across channels so a common parent folder is
		/// added only once.
		/// </summary>
		private readonly HashSet<BaseTableItem> _usedFolderItems = new HashSet<BaseTableItem>();

		private readonly ArchiveBackupViewModel _wizard;

		/// <summary>
		/// While true, Enter generates a folder name from the selected channels; assigning a
		/// changed BackupFolderName sets it to false.
		/// </summary>
		private bool _autoBackupFolderName = true;
		private string _backupFolderName;
		/// <summary>
		/// Null means valid; set by UpdateDestinationFolder and read by the validation rule for
		/// BackupFolderName.
		/// </summary>
		private string _backupFolderNameError;
		private string _backupLocation;
		/// <summary>
		/// Null means valid; set by UpdateDestinationFolder and read by the validation rule for
		/// BackupLocation.
		/// </summary>
		private string _backupLocationError;
		private List<FolderItem> _folderItems;
		private EncryptionCipher _encryptionCipher;
		private PortablePlayerOption _portablePlayerOption;

		public TrackSelectionViewModel(ArchiveBackupViewModel wizard)
		{
			Validation = ValidationType.YellowExclamation;
			_wizard = wizard;

			_data = new Data();
			// Folders are built once from the session here, while Enter resets and refills the
			// data on each visit.
			_data.CreateFolders(wizard.Session);

			this.StartDateTime = new DateTimeProperty();
			this.EndDateTime = new DateTimeProperty();
			RegisterSubModel(() => this.StartDateTime);
			RegisterSubModel(() => this.EndDateTime);
			// Session times are converted from server time to UI time before display.
			this.StartDateTime.Value = ConversionHelpers.FromServerToUiTime(_wizard.Session.StartTime);
			this.EndDateTime.Value = ConversionHelpers.FromServerToUiTime(_wizard.Session.EndTime);

			Table = new ItemTable();
			Updating += this.TrackSelectionViewModel_Updating;

			// The last two rules only check the cached error strings, so UpdateDestinationFolder
			// must run before Validate to reflect current input.
			AddValidationRule(() => PortablePlayerOption, () => this, x => x.PortablePlayerOptions.Contains(x.PortablePlayerOption), x => Garvanex.Shell.Properties.Resources.GenericValidation_FieldValueNotInList_ErrorFormat);
			AddValidationRule(() => this.BackupLocation, () => this, x => _backupLocationError == null, x => _backupLocationError);
			AddValidationRule(() => this.BackupFolderName, () => this, x => _backupFolderNameError == null, x => _backupFolderNameError);

			// Portable Player.
			PortablePlayerOptions.Reset(
				PortablePlayerHelper.PortablePlayerSizes.Select(x => x.Key)
					.Concat(new[] { PortablePlayerOption.None })
					.OrderBy(x => x));
			// Computed once at construction from the session, not when the option changes.
			PortablePlayerSize = _wizard.Session.CalculatePortablePlayerSize();

			var setPasswordVm = new SetPasswordDialogViewModel();

			setPasswordVm.ExistingPass.IsApplicable = false;
			setPasswordVm.Hint.MaxLength = 80;
			setPasswordVm.Caption = Garvanex.Properties.Resources.TrackSelectionViewModel_Set_password;
			setPasswordVm.Heading = Garvanex.Properties.Resources.TrackSelectionViewModel_Set_password;
			setPasswordVm.Description.IsApplicable = false;
			setPasswordVm.Pass1.Description = Garvanex.Properties.Resources.TrackSelectionViewModel_Set_Password_description;
			// One dialog model is reused for every showing, so the last entered password and hint
			// remain and are what Save reads.
			_passVm = setPasswordVm;

			_passVm.Pass1.AddValidationRule(() => _passVm.Pass1.Value, () => _passVm.Pass1.ValueT, x => !string.IsNullOrEmpty(x), x => Garvanex.Properties.Resources.TrackSelectionViewModel_Password_cannot_be_empty);
			// The setter runs UpdateDestinationFolder; BackupFolderName is still null here and
			// counts as an empty, valid name.
			BackupLocation = Properties.Settings.Default.BackupLocation;
		}

		[NotifyPropertyChanged(false)]
		public bool AutoBackupFolderName
		{
			get => _autoBackupFolderName;
			set
			{
				_autoBackupFolderName = value;
				Update();
			}
		}

		[NotifyPropertyChanged(false)]
		public string BackupFolderName
		{
			get => _backupFolderName;
			set
			{
				// SetField returns true only on an actual change, and that includes the name
				// assigned by GenerateFolderName.
				if (SetField(ref _backupFolderName, value))
				{
					AutoBackupFolderName = false;
				}
				UpdateDestinationFolder();
				Update();
			}
		}

		[NotifyPropertyChanged(false)]
		public string BackupLocation
		{
			get => _backupLocation;
			set
			{
				SetField(ref _backupLocation, value);
				UpdateDestinationFolder();
				Update();
			}
		}

		[NotifyPropertyChanged(false)]
		public string DestinationFolder { get; private set; }

		[NotifyPropertyChanged(false)]
		[TrackChanges]
		public EncryptionCipher EncryptionCipher
		{
			get => _encryptionCipher;
			set => SetField2(ref _encryptionCipher, value);
		}

		/// <summary>
		/// A new list is built from the enum values on every read.
		/// </summary>
		public BindingList<EncryptionCipher> EncryptionCiphers => new BindingList<EncryptionCipher>(typeof(EncryptionCipher).GetEnumValues().OfType<EncryptionCipher>().ToList());
		public DateTimeProperty EndDateTime { get; private set; }
		public BindingList<PortablePlayerOption> PortablePlayerOptions { get; } = new BindingList<PortablePlayerOption>();

		[NotifyPropertyChanged(false)]
		public PortablePlayerOption PortablePlayerOption
		{
			get => _portablePlayerOption;
			set => SetField2(ref _portablePlayerOption, value);
		}

		[NotifyPropertyChanged(false)]
		public long PortablePlayerSize { get; private set; }

		[NotifyPropertyChanged(false)]
		public ulong SelectedSize => _data.SelectedSize;

		public DateTimeProperty StartDateTime { get; private set; }

		public ItemTable Table { get; private set; }

		/// <summary>
		/// The argument is not used; totals are recalculated for all data, then state and table are
		/// refreshed.
		/// </summary>
		public void Update(DataObject o)
		{
			_data.Recalcualte();
			UpdateState();
			Table.Refresh();
		}

		/// <summary>
		/// A row can be checked only if it leads to data: a stream needs a nonzero size, a track
		/// any such stream, a channel any track with one; any other object, such as a folder, is
		/// always checkable.
		/// </summary>
		public bool CanCheck(DataObject o)
		{
			Track track;
			Channel channel;
			if (o is Stream stream)
			{
				return stream.TotalSize != 0;
			}
			else if ((track = o as Track) != null)
			{
				return track.Streams.Any(x => x.TotalSize != 0);
			}
			else if ((channel = o as Channel) != null)
			{
				return channel.Tracks.Any(t => t.Streams.Any(s => s.TotalSize != 0));
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Both checks are required: valid fields and at least one selected byte.
		/// </summary>
		public bool CanGoForward() => IsValid && SelectedSize != 0;

		public void EnableEncryption(EncryptionCipher encryptionCipher)
		{
			// Turning encryption off needs no password, so no dialog is shown.
			if (encryptionCipher == EncryptionCipher.None)
			{
				EncryptionCipher = encryptionCipher;
				return;
			}
			_passVm.UpdateState();
			// If the dialog is cancelled, EncryptionCipher keeps its previous value.
			if (DialogUtils.ShowDialogView(new SetPasswordView { ViewModel = _passVm }).IsSuccess)
			{
				EncryptionCipher = encryptionCipher;
			}
		}

		public void Enter()
		{
			Table.Items.Clear();
			_uniqueItems.Clear();
			_data.Reset();

			// Progress is refreshed before UpdateItems, which throws if it is null.
			_wizard.Session.UpdateProgress();
			_folderItems = new List<FolderItem>();
			_usedFolderItems.Clear();
			UpdateItems(_wizard.Session.Progress);

			if (AutoBackupFolderName)
			{
				GenerateFolderName();
			}
			UpdateDestinationFolder();
			Update();
		}

		public void Exit()
		{
		}

		public string ReplaceInvalidChars(string filename)
		{
			// Each invalid character becomes a separator; for example "a:b?" splits into "a", "b"
			// and "" and joins to "a_b_".
			return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
		}

		public bool Save()
		{
			// Recomputed so Validate sees the current state of the disk, such as a folder that has
			// since become non-empty.
			UpdateDestinationFolder();
			if (!Validate())
			{
				// On failure nothing is written to the session or settings.
				return false;
			}
			_wizard.Session.ExportFolder = DestinationFolder;
			_wizard.Session.UpdateSelection(_data);
			_wizard.Session.PortablePlayerOption = PortablePlayerOption;
			// Password, hint and cipher are copied only when encryption is on; otherwise they are
			// cleared so earlier values do not carry over.
			if (EncryptionCipher != EncryptionCipher.None)
			{
				_wizard.Session.ArchivePassword = _passVm.Pass1.ValueT;
				_wizard.Session.ArchivePasswordHint = _passVm.Hint.ValueT;
				_wizard.Session.EncryptionCipher = EncryptionCipher;
			}
			else
			{
				_wizard.Session.ArchivePassword = null;
				_wizard.Session.ArchivePasswordHint = null;
				_wizard.Session.EncryptionCipher = EncryptionCipher.None;
			}
			Properties.Settings.Default.ExportFolder = _wizard.Session.ExportFolder;
			Properties.Settings.Default.BackupLocation = BackupLocation;
			Properties.Settings.Default.Save();
			_wizard.Session.UpdateProgress();
			return true;
		}

		private void GenerateFolderName()
		{
			// USE one of the first selected items
			var channels = _wizard.ChannelSelection.Table.Items.Where(x => x.ItemType == ItemType.Channel && x.IsSelected && x.ParentId == null).OrderBy(x => x.Title).ToList();
			string title;
			switch (channels.Count)
			{
				case 0:
					title = "export";
					break;
				case 1:
					title = channels[0].Title;
					break;
				case 2:
					title = $"{channels[0].Title}, {channels[1].Title}";
					break;
				default:
					// With three or more channels, for example "A, B,...", only the first two
					// titles appear.
					title = $"{channels[0].Title}, {channels[1].Title},...";
					break;
			}
			// "hh" is a 12-hour hour with no AM or PM marker.
			var name = $"{title} {DateTime.Now:yyyy-MM-dd hh-mm}";
			// Spaces and commas are kept; characters not allowed in file names become underscores.
			name = ReplaceInvalidChars(name);
			BackupFolderName = name;
		}

		private void TrackSelectionViewModel_Updating(object sender, EventArgs e) => _wizard.UpdateState();

		private void UpdateDestinationFolder()
		{
			try
			{
				// The location must be either a UNC path or a local path.
				_backupLocationError = (ValidationHelpers.IsValidUncPath(BackupLocation) || ValidationHelpers.IsValidLocalPath(BackupLocation))
								? null
								: Properties.Resources.GenericValidation_Field_NotValidPath_ErrorFormat;
				var backupFolderName = BackupFolderName ?? "";
				// Only one leading backslash is removed; Path.Combine ignores the location when
				// the second part is rooted.
				if (backupFolderName.StartsWith(@"\"))
				{
					backupFolderName = backupFolderName.Substring(1, backupFolderName.Length - 1);
				}
				// An empty name is allowed and makes the destination the location itself.
				_backupFolderNameError = (string.IsNullOrEmpty(backupFolderName) || ValidationHelpers.IsValidRelativePath(backupFolderName))
								? null
								: Properties.Resources.GenericValidation_Field_NotValidPath_ErrorFormat;

				if (_backupLocationError == null && _backupFolderNameError == null)
				{
					DestinationFolder = Path.Combine(BackupLocation, backupFolderName);
					try
					{
						// A missing or empty folder is accepted; one that already has entries is
						// reported as a folder name error.
						if (Directory.Exists(DestinationFolder) && Directory.EnumerateFileSystemEntries(DestinationFolder).Any())
						{
							_backupFolderNameError = string.Format(ArchiveBackupWizard.Properties.Resources.TrackSelectionPageView_Directory_is_not_empty_format, DestinationFolder);
						}
					}
					catch (Exception e)
					{
						// Failures while probing the directory, such as denied access, become the
						// folder name error.
						DestinationFolder = null;
						_backupFolderNameError = e.Message;
					}
				}
				else
				{
					DestinationFolder = null;
				}
			}
			catch (Exception e)
			{
				// Exceptions from validation or combining paths become the location error.
				DestinationFolder = null;
				_backupLocationError = e.Message;
			}
			Update();
		}

		/// <summary>
		/// Adds rows parent first: new folder rows, then one channel row per parent folder, then
		/// track rows under each channel row and stream rows under each track row.
		/// </summary>
		private void UpdateItems(SessionProgress progress)
		{
			if (progress == null)
			{
				throw new InvalidOperationException("No progress");
			}

			_data.Update(progress);
			_data.Recalcualte();

			for (var channelIndex = 0; channelIndex < _data.Channels.Count; channelIndex++)
			{
				var channel = _data.Channels[channelIndex];
				// The list can hold null for a channel with no folder; nulls are skipped for
				// folder rows but still get a channel row at 351.
				var folders = Utils.GetParentFolderItems(_wizard.Session.GetChannelId(channel.Guid), _folderItems, _wizard.Session).ToList();

				foreach (var folderItem in folders.Where(folderItem => folderItem != null))
				{
					var tmp = Utils.GetNewFolders(folderItem, _folderItems, _usedFolderItems);
					foreach (var newFolderItem in tmp.Reverse())
					{
						// The set keeps a folder reached from several channels from being added
						// twice.
						if (_usedFolderItems.Add(newFolderItem))
						{
							Table.Items.Add(newFolderItem);
						}
					}
				}

				if (_uniqueItems.Add(channel))
				{
					foreach (var folderItem in folders)
					{
						var channelItem = new ChannelItem(this, channel, folderItem);
						Table.Items.Add(channelItem);
					}
				}

				// Collects this channel's rows under all its folders, including rows added
				// earlier, so tracks attach to each copy of the channel.
				var channelItems = folders.SelectMany(f => Table.Items.OfType<ChannelItem>().Where(c => c.DataObject == channel && c.ParentId == f)).ToList();

				for (var trackIndex = 0; trackIndex < channel.Tracks.Count; trackIndex++)
				{
					var track = channel.Tracks[trackIndex];
					if (_uniqueItems.Add(track))
					{
						foreach (var channelItem in channelItems)
						{
							var trackItem = new TrackItem(this, track, channelItem);
							Table.Items.Add(trackItem);
						}
					}
					// Stream rows are only created for a stream seen for the first time; one
					// already in _uniqueItems gets none.
					var trackItems = channelItems.SelectMany(c => Table.Items.OfType<TrackItem>().Where(e => e.DataObject == track && e.ParentId == c)).ToList();
					foreach (var stream in track.Streams)
					{
						if (_uniqueItems.Add(stream))
						{
							foreach (var trackItem in trackItems)
							{
								var streamItem = new StreamItem(this, stream, trackItem);
								Table.Items.Add(streamItem);
							}
						}
					}
				}
			}
			// One refresh after all rows are added, not after each row.
			Table.Refresh();
		}
	}
}

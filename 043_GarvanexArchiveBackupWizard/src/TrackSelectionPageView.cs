/*
 * Lets the user choose what to back up and where, binding the wizard page's controls to the
 * TrackSelection part of an ArchiveBackupViewModel. The constructor attaches event handlers and
 * lookup formatting. OnViewModelBinding builds the bindings and lookup lists when a model arrives,
 * and OnViewModelUnbinding clears the lookup lists. The browse and encryption handlers do nothing
 * while unbound and write straight into model.TrackSelection, because location and cipher flow to
 * their controls one way only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Tools;
using CentralServer;

namespace Garvanex.ArchiveBackupWizard {
    public partial class TrackSelectionPageView : PageView {
        /// <summary>
        /// The encryption edit is hooked at EditValueChanging, before the control commits a value,
        /// so the model can adjust the choice first.
        /// </summary>
        public TrackSelectionPageView() {
            this.InitializeComponent();
            this._encryption.EditValueChanging += _encryption_EditValueChanging;
            this.ViewModelBinding += this.OnViewModelBinding;
            this.ViewModelUnbinding += this.OnViewModelUnbinding;
            LookupHelpers.DefaultUi(this._encryption.Properties);
            LookupHelpers.FormatForLookupEntry(this._encryption.Properties);
            LookupHelpers.DefaultUi(this._portablePlayer.Properties);
            LookupHelpers.FormatForLookupEntry(this._portablePlayer.Properties);
        }

        private void _browse_Click(object sender, EventArgs e) {
            if(!this.IsBound) {
                return;
            }
            // The cast assumes the bound model is always an ArchiveBackupViewModel.
            var model = (ArchiveBackupViewModel)this.ViewModel;

            string initDirectory;
            // The start folder is the current BackupLocation if one is set, otherwise the parent
            // of the saved export folder. Any exception while resolving it, such as an empty
            // setting or a root path with no parent, falls back to an empty string.
            try {
                initDirectory = string.IsNullOrEmpty(model.TrackSelection.BackupLocation)
                    ? System.IO.Directory.GetParent(Properties.Settings.Default.ExportFolder).FullName
                    : model.TrackSelection.BackupLocation;
            } catch {
                initDirectory = "";
            }

            // The folder dialog reopens until the user picks a folder that exists or cancels.
            // Cancelling returns without changing BackupLocation.
            while(true) {
                if(!Tools.BrowseForFolder(ref initDirectory, this.FindForm())) {
                    return;
                }
                if(System.IO.Directory.Exists(initDirectory)) {
                    break;
                }
                DialogUtils.ShowWarning(Properties.Resources.TrackSelectionPageView_Selected_directory_does_not_exist);
            }
            // The location is written to the model here because _location is read-only and only
            // receives BackupLocation.
            model.TrackSelection.BackupLocation = initDirectory;
        }

        private void _encryption_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
            if(!this.IsBound) {
                return;
            }
            var model = (ArchiveBackupViewModel)this.ViewModel;
            // The model has the final say: the requested cipher goes to EnableEncryption, then
            // NewValue is replaced with the resulting EncryptionCipher, so the editor shows
            // whatever the model kept.
            model.TrackSelection.EnableEncryption((EncryptionCipher)e.NewValue);
            e.NewValue = model.TrackSelection.EncryptionCipher;
        }

        /// <summary>
        /// Builds the display text for one portable player entry. None is formatted with 0. The
        /// three architecture options get their size appended in binary byte units. An option
        /// missing from sizes shows size 0, because TryGetValue leaves the default. Any other value
        /// returns the bare text.
        /// </summary>
        private string GetPortablePlayerText(PortablePlayerOption portablePlayer, Dictionary<PortablePlayerOption, long> sizes) {
            string text = this.GetPortablePlayerTextFormat(portablePlayer);
            long size;
            sizes.TryGetValue(portablePlayer, out size);

            switch(portablePlayer) {
                case PortablePlayerOption.None:
                    return string.Format(text, 0);
                case PortablePlayerOption.X86:
                case PortablePlayerOption.X64:
                case PortablePlayerOption.X86X64:
                    return string.Format(text + " ({0})", size.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.BinaryBytesFormatter));
            }
            return text;
        }

        private string GetPortablePlayerTextFormat(PortablePlayerOption portablePlayer) {
            switch(portablePlayer) {
                case PortablePlayerOption.None: return Garvanex.ArchiveBackupWizard.Properties.Resources.PortablePlayerOption_None;
                case PortablePlayerOption.X86: return Garvanex.ArchiveBackupWizard.Properties.Resources.PortablePlayerOption_X86;
                case PortablePlayerOption.X64: return Garvanex.ArchiveBackupWizard.Properties.Resources.PortablePlayerOption_X64;
                case PortablePlayerOption.X86X64: return Garvanex.ArchiveBackupWizard.Properties.Resources.PortablePlayerOption_X86X64;
            }
            // Values not covered by the cases fall back to the enum name.
            return portablePlayer.ToString();
        }

        private void OnViewModelBinding(object sender, EventArgs e) {
            var model = (ArchiveBackupViewModel)this.ViewModel;
            this.ControlBindings.AddCommandBinding(this._previous, this.ArchiveBackupViewModel, x => x.PreviousCommand, BindingOptions.NoUpdate, BindingOptions.OneWayToSource);
            this.ControlBindings.AddCommandBinding(this._next, this.ArchiveBackupViewModel, x => x.NextCommand, BindingOptions.OneWayToSource, BindingOptions.OneWayToSource);
            this.ControlBindings.AddCommandBinding(this._cancel, this.ArchiveBackupViewModel, x => x.CancelCommand, BindingOptions.OneWayToSource, BindingOptions.OneWayToSource);
            this.ControlBindings.AddCommandBinding(this._finish, this.ArchiveBackupViewModel, x => x.ExitCommand, BindingOptions.NoUpdate, BindingOptions.OneWayToSource);
            // Location is one-way into the read-only edit, while folder name is two-way.
            this.ControlBindings.AddOneWayBinding(this._location, x => x.EditValue, model.TrackSelection, x => x.BackupLocation);
            this.ControlBindings.AddBinding(this._foldername, x => x.EditValue, model.TrackSelection, x => x.BackupFolderName);
            // An empty destination shows a single space instead of the formatted sentence.
            this.ControlBindings.AddOneWayBinding(this._destinationLabel, x => x.Text, model.TrackSelection, x => x.DestinationFolder, f => string.IsNullOrEmpty(f) ? " " : string.Format(Garvanex.ArchiveBackupWizard.Properties.Resources.TrackSelectionPageView_Archive_will_be_exported_to_Format, f));
            // The size label is bound through the model path TrackSelection.SelectedSize and
            // reformatted in binary byte units on each change.
            this.ControlBindings.AddOneWayBinding(this._totalSize, x => x.Text, model, x => x.TrackSelection.SelectedSize, s => string.Format(Garvanex.ArchiveBackupWizard.Properties.Resources.TrackSelectionPageView_Estimated_size_Format, s.FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.BinaryBytesFormatter)));
            this._trackList.ViewModel = model.TrackSelection.Table;

            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)this._portablePlayer.Properties).DataSource = model.TrackSelection.PortablePlayerOptions.ToLookupEntryList(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter);
            this.ControlBindings.AddBinding(this._portablePlayer, x => x.EditValue, model.TrackSelection, x => x.PortablePlayerOption);

            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)this._encryption.Properties).DataSource = model.TrackSelection.EncryptionCiphers.ToLookupEntryList(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter);
            // Cipher is bound one-way. User changes reach the model only through
            // _encryption_EditValueChanging.
            this.ControlBindings.AddOneWayBinding(this._encryption, x => x.EditValue, model.TrackSelection, x => x.EncryptionCipher);

            // Two error managers, one over TrackSelection and one over the whole view model, so
            // errors reported by either reach the controls.
            this.ControlBindings.Register(new DxPropertyErrorManager(this) {
                DataSource = model.TrackSelection
            });
            this.ControlBindings.Register(new DxPropertyErrorManager(this) {
                DataSource = this.ViewModel
            });

            // The player lookup gets entries keyed by the option itself, with text from
            // GetPortablePlayerText including each package size.
            var sizes = PortablePlayerHelper.PortablePlayerSizes;
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)this._portablePlayer.Properties).DataSource = model.TrackSelection.PortablePlayerOptions.ToLookupEntryList(x => x, x => this.GetPortablePlayerText(x, sizes));

            // Registers the on-screen label texts under the model's property names.
            model.FieldNames["PortablePlayerOption"] = this._portablePlayerLabel.Text;
            model.FieldNames["BackupLocation"] = this._locationLabel.Text;
            model.FieldNames["BackupFolderName"] = this._foldernameLabel.Text;
        }

        /// <summary>
        /// Dropping the data sources keeps the editors from holding the unbound model's option
        /// lists.
        /// </summary>
        private void OnViewModelUnbinding(object sender, EventArgs e) {
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)this._portablePlayer.Properties).DataSource = null;
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)this._encryption.Properties).DataSource = null;
        }
    }
}

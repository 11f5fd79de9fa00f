/*
 * Drives the backup wizard's view model step by step on an ArchiveBackupWorld, with each test in
 * its own using block so Dispose restores the environment. The tests check when NextCommand may
 * run on the channel selection step and how the statistics feed the size estimate. They also check
 * that track selection passes its folder, password, cipher and portable-player choice on to the
 * session. Password dialogs are answered through the static DialogUtils.DialogShowing event, so
 * every handler added is removed again in a finally block. The "WinForms" collection keeps these
 * tests from running in parallel with the others in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Clt.ArchiveBackup;
using DevExpress.XtraEditors;
using Garvanex.ArchiveBackupWizard;
using Garvanex.Infrastructure.Bindings;
using Tests.Net48.Garvanex;
using Xunit;
using File = System.IO.File;

namespace Tests.Net48.ArchiveBackupWizard
{
    [Collection("WinForms")]
    public class WizardStepsTests
    {
        [Fact]
        public void ChannelSelectionGoesOnOnlyWithATrackAndAnEndAfterTheStart()
        {
            using (var world = new ArchiveBackupWorld())
            {
                var wizard = world.CreateWizard();
                Assert.True(ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.ChannelSelection));
                // The group row comes first, then two rows for each channel that share its title.
                Assert.Equal(new[] { "Building A", "Entrance", "Entrance", "Lobby", "Lobby" }, wizard.ChannelSelection.Table.Items.Select(x => x.Title));
                // With nothing selected, the wizard cannot move on.
                Assert.False(wizard.NextCommand.CanExecute());

                wizard.ChannelSelection.Table.Items.First(x => x.ItemType == ItemType.Track).IsSelected = true;
                Assert.True(wizard.NextCommand.CanExecute());

                var start = wizard.ChannelSelection.StartDateTime.Value;
                // An end equal to the start is refused, so the end must lie strictly after the
                // start.
                wizard.ChannelSelection.EndDateTime.Value = start;
                Assert.False(wizard.NextCommand.CanExecute());
                wizard.ChannelSelection.EndDateTime.Value = start.AddHours(1);
                Assert.True(wizard.NextCommand.CanExecute());
                // The session stores the picked end time in UTC.
                Assert.Equal(start.AddHours(1).ToUniversalTime(), wizard.Session.EndTime);
            }
        }

        [Fact]
        public void StatisticsCountTheRecordedFilesOfTheChosenTracks()
        {
            using (var world = new ArchiveBackupWorld())
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Entrance");

                // Sums every Entrance file, both video and audio, because RecordedFiles searches
                // all subfolders.
                var expected = world.RecordedFiles(ArchiveBackupWorld.EntranceGuid).Sum(x => new FileInfo(x).Length);
                Assert.Equal((ulong)expected, wizard.TrackSelection.SelectedSize);
                Assert.Equal(new[] { "Entrance", "Entrance", "Video", "Audio" }, wizard.TrackSelection.Table.Items.Select(x => x.Title));

                // Leaving out the audio stream leaves its files out of the estimate.
                wizard.TrackSelection.Table.Items.Single(x => x.Title == "Audio").IsSelected = false;
                // Only the top level of the Audio folder is read, since GetFiles is called without
                // AllDirectories.
                var audio = Directory.GetFiles(Path.Combine(world.Archive, ArchiveBackupWorld.EntranceGuid, "Audio")).Sum(x => new FileInfo(x).Length);
                // If, for example, the total is 9000 bytes and the audio is 1500, the estimate
                // drops to 7500.
                Assert.Equal((ulong)(expected - audio), wizard.TrackSelection.SelectedSize);
            }
        }

        [Fact]
        public void TrackSelectionTakesTheFolderThePasswordAndThePortablePlayer()
        {
            using (var world = new ArchiveBackupWorld())
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Lobby");
                var trackSelection = wizard.TrackSelection;
                // A relative path cannot be the backup location.
                trackSelection.BackupLocation = "not rooted";
                Assert.False(wizard.NextCommand.CanExecute());

                trackSelection.BackupLocation = world.BackupLocation;
                // The folder name is joined to the location, which gives
                // world.BackupLocation\lobby in the session.
                trackSelection.BackupFolderName = "lobby";
                trackSelection.PortablePlayerOption = PortablePlayerOption.X86;
                Assert.True(wizard.NextCommand.CanExecute());

                // The cipher is taken once the password dialog is answered with a password.
                DialogUtils.DialogShowing += SetPassword;
                try
                {
                    // SetPassword fills in the dialog that this call shows. Without a handler, the
                    // test would wait on a modal form.
                    trackSelection.EnableEncryption(EncryptionCipher.Aes256);
                }
                finally
                {
                    DialogUtils.DialogShowing -= SetPassword;
                }
                Assert.Equal(EncryptionCipher.Aes256, trackSelection.EncryptionCipher);

                Assert.True(trackSelection.Save());
                Assert.Equal(Path.Combine(world.BackupLocation, "lobby"), wizard.Session.ExportFolder);
                // These are the values SetPassword typed into the dialog.
                Assert.Equal("secret", wizard.Session.ArchivePassword);
                Assert.Equal("the usual", wizard.Session.ArchivePasswordHint);
                Assert.Equal(EncryptionCipher.Aes256, wizard.Session.EncryptionCipher);
                Assert.Equal(PortablePlayerOption.X86, wizard.Session.PortablePlayerOption);

                // A folder that is not empty is refused.
                File.WriteAllText(Path.Combine(world.BackupLocation, "lobby.txt"), "x");
                // Unlike lobby.txt, which sits beside the folders, this file is inside the chosen
                // folder.
                Directory.CreateDirectory(Path.Combine(world.BackupLocation, "full"));
                File.WriteAllText(Path.Combine(world.BackupLocation, "full", "x"), "x");
                trackSelection.BackupFolderName = "full";
                Assert.False(trackSelection.Save());
            }
        }

        [Fact]
        public void TheEncryptionChoiceStaysNoneWhenTheSetPasswordDialogIsCancelled()
        {
            using (var world = new ArchiveBackupWorld())
            using (var page = new TrackSelectionPageView())
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Lobby");
                page.ViewModel = wizard;
                // The cipher editor is found by its control name among all the page's nested
                // controls.
                var encryption = BackupTests.AllControls(page).OfType<LookUpEdit>().Single(x => x.Name == "_encryption");
                var shown = 0;
                // Counts every dialog shown, so the second assertion can prove one dialog was
                // shown per pick.
                EventHandler<DialogUtils.DialogShowingEventArgs> count = (s, e) => shown++;
                DialogUtils.DialogShowing += count;
                try
                {
                    // The user picks AES-256 and cancels the password, then picks it again and sets one: one dialog each.
                    using (new UiAnswers(DialogResult.Cancel))
                        encryption.SelectedIndex = (int)EncryptionCipher.Aes256;
                    // After the cancel, both the model and the editor fall back to None.
                    Assert.Equal(EncryptionCipher.None, wizard.TrackSelection.EncryptionCipher);
                    Assert.Equal(EncryptionCipher.None, encryption.EditValue);

                    DialogUtils.DialogShowing += SetPassword;
                    encryption.SelectedIndex = (int)EncryptionCipher.Aes256;
                    Assert.Equal(EncryptionCipher.Aes256, encryption.EditValue);
                    // One dialog was shown for the cancelled pick and one for the accepted pick.
                    Assert.Equal(2, shown);
                }
                finally
                {
                    DialogUtils.DialogShowing -= SetPassword;
                    // Both handlers come off the static event so later tests do not answer or
                    // count its dialogs.
                    DialogUtils.DialogShowing -= count;
                }
            }
        }

        /// <summary>
        /// Waits for Shown so the form's controls exist. It then fills both password fields with
        /// the same value plus a hint and runs the OK command, as a user would.
        /// </summary>
        private static void SetPassword(object sender, DialogUtils.DialogShowingEventArgs e)
        {
            e.Form.Shown += (s, a) =>
            {
                var view = e.Form.Controls.OfType<global::Garvanex.Views.Passwords.SetPasswordView>().Single();
                var model = (global::Garvanex.Views.Passwords.SetPasswordDialogViewModel)view.ViewModel;
                model.Pass1.Value = "secret";
                model.Pass2.Value = "secret";
                model.Hint.Value = "the usual";
                model.OkCommand.Execute();
            };
        }
    }
}

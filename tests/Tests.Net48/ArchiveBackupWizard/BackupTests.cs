/*
 * Drives the archive backup wizard against an ArchiveBackupWorld. Each test gathers statistics for
 * named channels, sets a backup location and folder, executes Next and pumps messages until the
 * wizard reaches a given step. It then pairs the files written under the folder with the recorded
 * source files through Key, and checks progress samples, page texts, error codes and whether the
 * task file exists. The stop-and-resume test runs the application context under Application.Run
 * and answers each dialog from DialogShowing once the form is shown. The WinForms collection keeps
 * these tests from running in parallel with others in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using Clt.ArchiveBackup;
using Garvanex.ArchiveBackupWizard;
using Garvanex.Infrastructure.Bindings;
using Xunit;
using File = System.IO.File;

namespace Tests.Net48.ArchiveBackupWizard
{
    [Collection("WinForms")]
    public class BackupTests
    {
        [Fact]
        public void DownloadCopiesTheRecordingsIntoTheFolderWithProgressAndCompletes()
        {
            // The throttled rate keeps the copy running long enough to record progress samples
            // between zero and the total.
            using (var world = new ArchiveBackupWorld(bytesPerSecond: 120000))
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Entrance");
                wizard.TrackSelection.BackupLocation = world.BackupLocation;
                wizard.TrackSelection.BackupFolderName = "entrance";
                var samples = new List<ClientPogress>();
                // Records every progress value the session reports while the backup runs.
                wizard.Session.Updated += (s, e) => samples.Add(e.Progress);

                wizard.NextCommand.Execute();
                ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.Completed));

                var folder = Path.Combine(world.BackupLocation, "entrance");
                // Keys each copy by channel GUID, stream type and file name, so it pairs with its
                // source whatever folders lie above. ToDictionary would throw on two files with
                // the same key.
                var copies = Directory.GetFiles(folder, "*.m*", SearchOption.AllDirectories).ToDictionary(Key);
                var sources = world.RecordedFiles(ArchiveBackupWorld.EntranceGuid).ToList();
                Assert.Equal(sources.Count, copies.Count);
                foreach (var source in sources)
                    Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(copies[Key(source)]));
                // Requires at least one sample with some, but not all, bytes processed.
                Assert.Contains(samples, x => x.Status == SessionProgressStatus.Preparation_AllocateResources && x.ProcessedSize > 0 && x.ProcessedSize < x.TotalSize);
                Assert.Equal("Backup completed", wizard.Completed.Header);
                Assert.Contains("2 of 2 streams completed", wizard.Completed.Description);
                // A finished backup leaves no saved task behind.
                Assert.False(File.Exists(ArchiveBackupWorld.TaskFile));
            }
        }

        [Fact]
        public void AMissingRecordingEndsOnTheFailedPageWithItsError()
        {
            using (var world = new ArchiveBackupWorld())
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Lobby");
                wizard.TrackSelection.BackupLocation = world.BackupLocation;
                wizard.TrackSelection.BackupFolderName = "lobby";
                // Deleting the Lobby channel's audio files makes the copy fail with file not
                // found.
                foreach (var file in Directory.GetFiles(Path.Combine(world.Archive, ArchiveBackupWorld.LobbyGuid, "Audio")))
                    File.Delete(file);

                wizard.NextCommand.Execute();
                ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.Failed));

                Assert.Equal(CSException.E_FILE_NOT_FOUND, wizard.ErrorCode);
                Assert.Equal(CSException.GetErrorMessage(CSException.E_FILE_NOT_FOUND), wizard.ErrorMessage);
                // The Failed page must still let the user leave.
                Assert.True(wizard.ExitCommand.CanExecute());
            }
        }

        [Fact]
        public void RestartOnTheFailedPageRunsTheBackupAgainFromTheChannels()
        {
            using (var world = new ArchiveBackupWorld())
            using (var form = new Form())
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Lobby");
                wizard.TrackSelection.BackupLocation = world.BackupLocation;
                wizard.TrackSelection.BackupFolderName = "lobby";
                // With the server offline, the first run ends on the Failed page. The server is
                // brought back before the restart so the channels can load again.
                world.SetOnline(false);
                wizard.NextCommand.Execute();
                ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.Failed));
                world.SetOnline(true);

                // Shows the Failed page view on a real form, so the restart goes through its
                // button click rather than a direct call on the view model.
                form.Controls.Add(new FailedPageView { ViewModel = wizard });
                form.Show();
                // AllControls searches the whole control tree, so the button is found inside
                // nested containers. Single fails if no button, or more than one, is named
                // _restart.
                AllControls(form).OfType<Button>().Single(b => b.Name == "_restart").PerformClick();
                form.Close();

                Assert.True(ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.ChannelSelection));
            }
        }

        [Fact]
        public void AStoppedBackupIsSavedAndResumesWhereItStopped()
        {
            string folder;
            List<string> sources;
            // The slower rate leaves time to cancel part-way through.
            using (var world = new ArchiveBackupWorld(bytesPerSecond: 40000))
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Entrance", "Lobby");
                wizard.TrackSelection.BackupLocation = world.BackupLocation;
                wizard.TrackSelection.BackupFolderName = "both";
                folder = Path.Combine(world.BackupLocation, "both");
                sources = world.RecordedFiles(ArchiveBackupWorld.EntranceGuid).Concat(world.RecordedFiles(ArchiveBackupWorld.LobbyGuid)).ToList();
                wizard.NextCommand.Execute();
                // Waits until cancelling is allowed and some bytes are copied. The
                // null-conditional keeps the check false while there is no progress yet.
                ArchiveBackupWorld.PumpUntil(() => wizard.DownloadProgress.CanCancel && wizard.Session.Progress?.ProcessedSize > 0);

                // Cancel while copying stops the copy and offers to keep the task.
                wizard.CancelCommand.Execute();
                ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.FinishOptions));
                // SaveSession keeps the task file so that a later start can find it.
                wizard.FinishOptions.Option = FinishOption.SaveSession;
                wizard.FinishOptions.OkCommand.Execute();
                Assert.True(ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.Completed));
                Assert.True(File.Exists(ArchiveBackupWorld.TaskFile));
                var copied = Directory.GetFiles(folder, "*.m*", SearchOption.AllDirectories).Sum(x => new FileInfo(x).Length);
                // The copied total must lie between one byte and one less than the sources' total,
                // so the copy is partial.
                Assert.InRange(copied, 1, sources.Sum(x => new FileInfo(x).Length) - 1);

                // The next start finds the task, asks whether to resume it, signs in and copies the rest.
                world.Data.Servers[0].BytesPerSecond = 0;
                // Saves the changed server data to the default folder before the context starts.
                world.Data.Save(CentralServer.StandIn.ServerData.DefaultFolder);
                var shown = new List<string>();
                ArchiveBackupViewModel resumed = null;
                // Each dialog is inspected once shown. A form without a login or wizard view is
                // the question and gets Yes. The login gets a password and OK. The wizard is
                // pumped to Completed and its form closed.
                EventHandler<DialogUtils.DialogShowingEventArgs> answer = (s, e) => e.Form.Shown += (x, y) =>
                {
                    var view = AllControls(e.Form).OfType<IView>().FirstOrDefault(v => v.ViewModel is global::Garvanex.Shell.Views.Common.Login.LoginViewModel || v.ViewModel is ArchiveBackupViewModel);
                    // Records the view's type name, or the form's title when no such view is
                    // found.
                    shown.Add(view?.GetType().Name ?? e.Form.Text);
                    if (view == null)
                        AllControls(e.Form).OfType<Button>().First(b => b.DialogResult == DialogResult.Yes).PerformClick();
                    else if (view.ViewModel is global::Garvanex.Shell.Views.Common.Login.LoginViewModel login)
                    {
                        login.Password = "admin";
                        login.OkCommand.Execute();
                    }
                    else if (view.ViewModel is ArchiveBackupViewModel model)
                    {
                        resumed = model;
                        ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(model, ArchiveBackupStepKind.Completed));
                        e.Form.Close();
                    }
                };
                DialogUtils.DialogShowing += answer;
                try
                {
                    // Runs the application context with every argument null, on a message loop
                    // that returns when the context exits.
                    Application.Run(new ArchiveBackupApplicationContext(null, null, null, null, null, null));
                }
                finally
                {
                    // Unhooks the handler even if the run throws, so it cannot answer dialogs in
                    // later tests.
                    DialogUtils.DialogShowing -= answer;
                }

                // The question, the login and the wizard are each shown once, in that order.
                Assert.Equal(new[] { "Question", "LoginView", "ArchiveBackupDialogView" }, shown);
                Assert.True(resumed.Session.Restored);
                Assert.Equal("Backup completed", resumed.Completed.Header);
                var copies = Directory.GetFiles(folder, "*.m*", SearchOption.AllDirectories).ToDictionary(Key);
                Assert.Equal(sources.Count, copies.Count);
                foreach (var source in sources)
                    Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(copies[Key(source)]));
                Assert.False(File.Exists(ArchiveBackupWorld.TaskFile));
            }
        }

        /// <summary>A recorded file as channel GUID, stream type and name: the same for the archive's file and its copy.</summary>
        private static string Key(string path)
        {
            // Uses the last three path segments: the channel folder, the stream type folder and
            // the file name. Only the channel folder's last 36 characters, the length of a
            // hyphenated GUID, are kept, so any prefix is dropped. For example,
            // .../X<guid>/Audio/a gives <guid>/Audio/a. A path with fewer than three segments
            // throws.
            var parts = path.Split(Path.DirectorySeparatorChar);
            var channel = parts[parts.Length - 3];
            return channel.Substring(channel.Length - 36) + "/" + parts[parts.Length - 2] + "/" + parts[parts.Length - 1];
        }

        /// <summary>
        /// Yields the controls depth-first, each one before its children, and leaves out the root
        /// itself.
        /// </summary>
        internal static IEnumerable<Control> AllControls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in AllControls(child))
                    yield return grandChild;
            }
        }
    }
}

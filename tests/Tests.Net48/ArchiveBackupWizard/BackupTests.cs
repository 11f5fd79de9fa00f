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
            using (var world = new ArchiveBackupWorld(bytesPerSecond: 120000))
            {
                var wizard = world.CreateWizard();
                ArchiveBackupWorld.RunStatistics(wizard, "Entrance");
                wizard.TrackSelection.BackupLocation = world.BackupLocation;
                wizard.TrackSelection.BackupFolderName = "entrance";
                var samples = new List<ClientPogress>();
                wizard.Session.Updated += (s, e) => samples.Add(e.Progress);

                wizard.NextCommand.Execute();
                ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.Completed));

                var folder = Path.Combine(world.BackupLocation, "entrance");
                var copies = Directory.GetFiles(folder, "*.m*", SearchOption.AllDirectories).ToDictionary(Key);
                var sources = world.RecordedFiles(ArchiveBackupWorld.EntranceGuid).ToList();
                Assert.Equal(sources.Count, copies.Count);
                foreach (var source in sources)
                    Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(copies[Key(source)]));
                Assert.Contains(samples, x => x.Status == SessionProgressStatus.Preparation_AllocateResources && x.ProcessedSize > 0 && x.ProcessedSize < x.TotalSize);
                Assert.Equal("Backup completed", wizard.Completed.Header);
                Assert.Contains("2 of 2 streams completed", wizard.Completed.Description);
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
                foreach (var file in Directory.GetFiles(Path.Combine(world.Archive, ArchiveBackupWorld.LobbyGuid, "Audio")))
                    File.Delete(file);

                wizard.NextCommand.Execute();
                ArchiveBackupWorld.PumpUntil(() => ArchiveBackupWorld.Is(wizard, ArchiveBackupStepKind.Failed));

                Assert.Equal(CSException.E_FILE_NOT_FOUND, wizard.ErrorCode);
                Assert.Equal(CSException.GetErrorMessage(CSException.E_FILE_NOT_FOUND), wizard.ErrorMessage);
                Assert.True(wizard.ExitCommand.CanExecute());
            }
        }

        /// <summary>A recorded file as channel GUID, stream type and name: the same for the archive's file and its copy.</summary>
        private static string Key(string path)
        {
            var parts = path.Split(Path.DirectorySeparatorChar);
            var channel = parts[parts.Length - 3];
            return channel.Substring(channel.Length - 36) + "/" + parts[parts.Length - 2] + "/" + parts[parts.Length - 1];
        }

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

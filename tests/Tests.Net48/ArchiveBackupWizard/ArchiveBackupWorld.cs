/*
 * Builds a throwaway archive-backup environment for the wizard tests and tears it down again. The
 * constructor points RALSAVEL_PROGRAMDATA at a fresh temporary root, saves users, a server, a
 * group and two channels, writes their recordings, and prepares a backup folder and a portable
 * player source. It also installs a UI synchronization context. Dispose puts the previous context
 * and variable back, removes the saved task and deletes the root. The static helpers poll the
 * Windows Forms message loop so a test can wait until the wizard reaches a given step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using CentralServer.StandIn;
using Garvanex.ArchiveBackupWizard;
using Garvanex.Data;
using Garvanex.Data.PortablePlayer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell;
using Xunit;
using File = System.IO.File;

namespace Tests.Net48.ArchiveBackupWizard
{
    /// <summary>
    /// The central-server stand-in's data in a folder of its own (RALSAVEL_PROGRAMDATA): admin/admin with the Backup
    /// permission, viewer/viewer without, the central recorder (101) with channels Entrance and Lobby in group Building A,
    /// two hours of video and one of audio each, ending an hour ago. Also the UI context the wizard's awaits need.
    /// </summary>
    public sealed class ArchiveBackupWorld : IDisposable
    {
        public const string EntranceGuid = "0e5c0000-0000-4000-8000-000000000021";
        public const string LobbyGuid = "0e5c0000-0000-4000-8000-000000000022";
        private readonly string _previousProgramData;
        private readonly SynchronizationContext _previousContext;

        public ArchiveBackupWorld(int bytesPerSecond = 0)
        {
            // A fresh GUID per world keeps each world's data, backups and player files apart, and
            // lets Dispose delete the whole tree at once.
            Root = Path.Combine(Path.GetTempPath(), "archive-backup-" + Guid.NewGuid().ToString("N"));
            // The saved task goes under LocalApplicationData, which the wizard reads once a process: one folder for all tests.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "archive-backup-tests-data"));
            // The old value is kept so Dispose can restore it. The new value is set before
            // anything is written, so the server data and recordings land under this world's root.
            _previousProgramData = Environment.GetEnvironmentVariable("RALSAVEL_PROGRAMDATA");
            Environment.SetEnvironmentVariable("RALSAVEL_PROGRAMDATA", Path.Combine(Root, "ProgramData"));
            Data = new ServerData();
            // Only admin gets the Backup permission, and CreateWizard logs in as admin.
            Data.Users.Add(new ServerData.User { Name = "admin", Password = "admin", Permissions = "Backup" });
            Data.Users.Add(new ServerData.User { Name = "viewer", Password = "viewer", Permissions = "Audit" });
            // bytesPerSecond comes straight from the constructor and is 0 unless a test passes
            // another value.
            Data.Servers.Add(new ServerData.ArchiveServer { Id = 101, Title = "Central recorder", BytesPerSecond = bytesPerSecond });
            Data.Groups.Add(new ServerData.Group { Id = 10, Title = "Building A" });
            Data.Channels.Add(new ServerData.Channel { Id = 21, Guid = EntranceGuid, Title = "Entrance", Server = 101, Group = 10 });
            Data.Channels.Add(new ServerData.Channel { Id = 22, Guid = LobbyGuid, Title = "Lobby", Server = 101, Group = 10 });
            Data.Save(ServerData.DefaultFolder);
            var now = DateTime.UtcNow;
            // The current UTC hour is truncated and moved back three hours. At 14:37 the start is
            // 11:00: video covers 11:00–13:00 and audio covers 11:00–12:00, so every recording
            // ends before 14:00.
            var start = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, DateTimeKind.Utc).AddHours(-3);
            foreach (var channel in Data.Channels)
            {
                // Two consecutive one-hour video files per channel, next to the single audio hour
                // written below.
                for (var hour = 0; hour < 2; hour++)
                    ServerData.WriteRecording(ServerData.DefaultFolder, 101, channel.Guid, RecordingStreamTypes.Video, start.AddHours(hour), start.AddHours(hour + 1), 30000 + channel.Id, 2000);
                ServerData.WriteRecording(ServerData.DefaultFolder, 101, channel.Guid, RecordingStreamTypes.Audio, start, start.AddHours(1), 7000, 500);
            }
            // Created empty, so each test decides what the backup target already contains.
            BackupLocation = Path.Combine(Root, "Backups");
            Directory.CreateDirectory(BackupLocation);
            // A static property, set here so the X86 portable-player option finds an x86 folder
            // with a file to copy.
            PortablePlayerCopy.SourceDirectory = Path.Combine(Root, "PortablePlayer");
            Directory.CreateDirectory(Path.Combine(PortablePlayerCopy.SourceDirectory, "x86"));
            File.WriteAllText(Path.Combine(PortablePlayerCopy.SourceDirectory, "x86", "player.exe"), "player");
            GarvanexConnection.KeepAliveInterval = 100;
            // Kept so Dispose can reinstate whatever context the test thread had before.
            _previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(UiSynchronizationContext.Wrap(null));
            // The folder for backupTask.xml has to exist before the wizard can save a task there.
            Directory.CreateDirectory(TaskDirectory);
        }

        public string Root { get; }
        public ServerData Data { get; }
        public string BackupLocation { get; }
        /// <summary>
        /// The folder of server 101, the same id the recordings were written for. Each channel's
        /// GUID is a subfolder of it.
        /// </summary>
        public string Archive => Path.Combine(ServerData.DefaultFolder, "archive", "101");

        /// <summary>Where ArchiveBackupSession keeps backupTask.xml for this process (after the entry assembly's company and product).</summary>
        public static string TaskDirectory
        {
            get
            {
                // GetEntryAssembly can return null under a test host. The session's assembly then
                // supplies the version info.
                var info = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? typeof(ArchiveBackupSession).Assembly).Location);
                var dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // With no company name, the bare LocalApplicationData folder is used. Otherwise
                // spaces in the company become underscores, so a company "A B" gives
                // LocalApplicationData\A_B\product\.
                return string.IsNullOrEmpty(info.CompanyName) ? dir : Path.Combine(dir, info.CompanyName.Replace(" ", "_"), info.ProductName + "\\");
            }
        }

        public static string TaskFile => Path.Combine(TaskDirectory, "backupTask.xml");

        public void SetOnline(bool online)
        {
            // The marker is an empty file in the data folder. Going online deletes it, and
            // File.Delete does not throw when it is already gone.
            var marker = Path.Combine(ServerData.DefaultFolder, "offline");
            if (online)
                File.Delete(marker);
            else
                File.WriteAllText(marker, string.Empty);
        }

        /// <summary>A wizard on admin's backup resources, as ArchiveBackupApplication builds it after the login.</summary>
        public ArchiveBackupViewModel CreateWizard()
        {
            // The resources are fetched over a real admin login to localhost, so the tree contains
            // only what admin may back up.
            var resources = AdminSession.Connect("localhost", "admin", "admin", null).GetUserBackupResourses();
            var session = new ArchiveBackupSession(resources, new ConnectionData { Host = "localhost", User = "admin" },
                new ConnectionArgs("localhost", "admin", "admin", null, null));
            return new ArchiveBackupViewModel(session);
        }

        /// <summary>Selects the tracks of the channels and goes on to the statistics, which lead to the track selection.</summary>
        public static void RunStatistics(ArchiveBackupViewModel wizard, params string[] channels)
        {
            // Only Track rows are picked. The table also holds a group row and a second row per
            // channel title, and those are skipped.
            foreach (var item in wizard.ChannelSelection.Table.Items.Where(x => x.ItemType == ItemType.Track && channels.Contains(x.Title)))
                item.IsSelected = true;
            wizard.NextCommand.Execute();
            // Statistics are gathered after Next, so the loop pumps messages until the track
            // selection step is current.
            PumpUntil(() => wizard.CurrentStep?.ViewKind.Equals(ArchiveBackupStepKind.TrackSelection) == true);
        }

        /// <summary>The recorded files of the channels, as names under the archive with their bytes.</summary>
        public IEnumerable<string> RecordedFiles(string guid)
        {
            // Searches every subfolder below the channel's GUID, so both video and audio files are
            // returned as full paths.
            return Directory.GetFiles(Path.Combine(Archive, guid), "*", SearchOption.AllDirectories);
        }

        public static void PumpUntil(Func<bool> done, int timeoutMilliseconds = 30000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is tested before the clock, so a step that has already been reached
            // returns at once without pumping.
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMilliseconds)
                    throw new TimeoutException("The wizard did not get there in time");
                // DoEvents runs queued messages, such as continuations posted to the UI context.
                // The 5 ms sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static bool Is(ArchiveBackupViewModel wizard, ArchiveBackupStepKind kind)
        {
            // CurrentStep can be null between steps, and the comparison with true turns that into
            // false.
            return wizard.CurrentStep?.ViewKind.Equals(kind) == true;
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(_previousContext);
            Environment.SetEnvironmentVariable("RALSAVEL_PROGRAMDATA", _previousProgramData);
            // Deletes the task file under the shared TaskDirectory, which Root's deletion would
            // not reach.
            ArchiveBackupSession.RemoveTask();
            // A file still held open raises IOException. It is swallowed, so the test does not
            // fail and the folder is left behind.
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

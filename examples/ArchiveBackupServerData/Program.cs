/*
 * Fills the central server's data folder for the examples, or toggles its offline marker. With any
 * argument, Main only creates or deletes the marker file and returns. Without one, it builds a
 * ServerData, saves it to the folder, then writes six one-hour recordings per channel ending at
 * the current UTC hour. Video is written for every channel and audio for all but the Parking
 * channel. Channels refer to servers and groups by their numeric ids, so those ids must match.
 */
using System;
using CentralServer;
using CentralServer.StandIn;

namespace ArchiveBackupServerData
{
    /// <summary>
    /// Writes the stand-in central server's data into its folder (&lt;ProgramData&gt;/CentralServer, RALSAVEL_PROGRAMDATA
    /// sets ProgramData): users admin/admin (Backup permission) and viewer/viewer (none), the central server's own
    /// recorder and a second archive server, two groups, three channels and a few hours of recordings of the last day.
    /// A first argument "offline" or "online" only switches the server off or on.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var folder = ServerData.DefaultFolder;
            if (args.Length > 0)
            {
                var marker = System.IO.Path.Combine(folder, "offline");
                // Only "offline" creates the marker; "online" or any other argument deletes it.
                // Deleting an absent marker is not an error, but both calls need the folder to
                // exist.
                if (args[0] == "offline")
                    System.IO.File.WriteAllText(marker, string.Empty);
                else
                    System.IO.File.Delete(marker);
                Console.WriteLine("Server in {0} is {1}", folder, args[0]);
                return 0;
            }

            var data = new ServerData();
            // Permissions is one space-separated string.
            data.Users.Add(new ServerData.User { Name = "admin", Password = "admin", Permissions = "Configuration Backup Restore Audit" });
            data.Users.Add(new ServerData.User { Name = "viewer", Password = "viewer", Permissions = "Audit" });
            data.Servers.Add(new ServerData.ArchiveServer { Id = 101, Title = "Central recorder", BytesPerSecond = 2 * 1024 * 1024 });
            data.Servers.Add(new ServerData.ArchiveServer { Id = 102, Title = "Parking recorder", Address = "127.0.0.1:6002", BytesPerSecond = 2 * 1024 * 1024 });
            data.Groups.Add(new ServerData.Group { Id = 10, Title = "Building A" });
            data.Groups.Add(new ServerData.Group { Id = 11, Title = "Outdoor" });
            // Server and Group hold the ids of the entries above; channel 23 is the only one on
            // server 102 and in group 11.
            data.Channels.Add(new ServerData.Channel { Id = 21, Guid = "6f1c2a9e-0001-4c6a-9d61-000000000021", Title = "Entrance", Server = 101, Group = 10 });
            data.Channels.Add(new ServerData.Channel { Id = 22, Guid = "6f1c2a9e-0001-4c6a-9d61-000000000022", Title = "Lobby", Server = 101, Group = 10 });
            data.Channels.Add(new ServerData.Channel { Id = 23, Guid = "6f1c2a9e-0001-4c6a-9d61-000000000023", Title = "Parking", Server = 102, Group = 11 });
            // Saved before any recordings are written.
            data.Save(folder);

            var now = DateTime.UtcNow;
            // Truncated to the whole hour, then moved back six hours. For example, 14:37 UTC gives
            // 08:00, so the recordings cover 08:00 to 14:00 and the current hour is not included.
            var start = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, DateTimeKind.Utc).AddHours(-6);
            foreach (var channel in data.Channels)
            {
                for (var hour = 0; hour < 6; hour++)
                {
                    var from = start.AddHours(hour);
                    // The seventh argument grows with the channel id; for channel 21 it is
                    // 1,048,576 + 21 × 4,096 = 1,134,592.
                    ServerData.WriteRecording(folder, channel.Server, channel.Guid, RecordingStreamTypes.Video, from, from.AddHours(1), 1024 * 1024 + channel.Id * 4096, 16 * 1024);
                    // Channel 23 gets video only, so the loop writes 18 video and 12 audio
                    // recordings in all.
                    if (channel.Id != 23)
                        ServerData.WriteRecording(folder, channel.Server, channel.Guid, RecordingStreamTypes.Audio, from, from.AddHours(1), 128 * 1024, 4 * 1024);
                }
            }
            Console.WriteLine("Central server data written to {0}: users admin/admin (Backup) and viewer/viewer, {1} channels", folder, data.Channels.Count);
            return 0;
        }
    }
}

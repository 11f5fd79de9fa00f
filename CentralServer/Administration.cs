using System;
using System.Collections.Generic;

namespace CentralServer
{
    /// <summary>The permissions a user of the central server can hold.</summary>
    public enum AdminPermissions
    {
        Configuration = 1,
        Backup = 2,
        Restore = 3,
        Audit = 4
    }

    /// <summary>The permissions that apply to the signed-in user (own ones and those of the user's groups).</summary>
    public class UserPrivileges
    {
        public HashSet<AdminPermissions> Permissions { get; set; } = new HashSet<AdminPermissions>();
    }

    /// <summary>How an archive backup encrypts the files it writes.</summary>
    public enum EncryptionCipher
    {
        None = 0,
        Aes256 = 1
    }

    /// <summary>The kinds of stream a recording holds.</summary>
    public enum RecordingStreamTypes
    {
        Video = 0,
        Audio = 1,
        Metadata = 2
    }

    /// <summary>
    /// The tracks an archive backup reads: the archive servers (ConnectionData is the address the backup engine
    /// connects to) and the archive tracks, each a channel's recording on one server.
    /// </summary>
    public class ArchiveBackupTracks
    {
        public class Server
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public string ConnectionData { get; set; }
        }

        public class ArchiveTrack
        {
            /// <summary>The channel's GUID.</summary>
            public string Id { get; set; }
            public string Title { get; set; }
            public int ServerId { get; set; }
        }

        public List<Server> Servers { get; set; } = new List<Server>();
        public List<ArchiveTrack> ArchiveTracks { get; set; } = new List<ArchiveTrack>();
    }

    /// <summary>An error the central server or its archive engine reports, with its HRESULT-like code.</summary>
    public class CSException : Exception
    {
        public const int E_ACCESSDENIED = unchecked((int)0x80070005);
        public const int E_LOGON_FAILURE = unchecked((int)0x8007052E);
        public const int E_HOST_NOT_FOUND = unchecked((int)0x80072AF9);
        public const int E_CANCELLED = unchecked((int)0x800704C7);
        public const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);
        public const int E_DISK_FULL = unchecked((int)0x80070070);

        private static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
        {
            { E_ACCESSDENIED, "Access denied." },
            { E_LOGON_FAILURE, "The user name or password is incorrect." },
            { E_HOST_NOT_FOUND, "The server could not be reached." },
            { E_CANCELLED, "The operation was cancelled." },
            { E_FILE_NOT_FOUND, "A recorded file was not found on the archive server." },
            { E_DISK_FULL, "There is not enough space on the disk." }
        };

        public CSException(int hResult) : base(GetErrorMessage(hResult))
        {
            HResult = hResult;
        }

        /// <summary>The text of a central-server error code; unknown codes read as their hexadecimal value.</summary>
        public static string GetErrorMessage(int hResult)
        {
            return Messages.TryGetValue(hResult, out var message) ? message : string.Format("Error 0x{0:X8}", hResult);
        }
    }
}

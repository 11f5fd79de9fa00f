using System;
using Garvanex.Shell;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Saved to XML so an interrupted backup can be resumed. The encryption password is not part of
    /// it.
    /// </summary>
    public class ArchiveBackupTask
    {
        #region Public Properties

        /// <summary>
        /// Username to access Central server
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Central server name
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// Start time of exported archive 
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// End time of exported archive 
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Target folder
        /// </summary>
        public string ExportFolder { get; set; }
        /// <summary>
        /// Backup progress. Used to resume backup after break.
        /// </summary>
        public string Progress { get; set; }
        /// <summary>
        /// Full track and server list as built by the session, not only the selected tracks.
        /// </summary>
        public CentralServer.ArchiveBackupTracks ArchiveBackupTracks { get; set; }
       /// <summary>
        ///  Connection data
        /// </summary>
        public ConnectionData ConnectionData { get; set; }

        #endregion
    }
}

/*
 * Extends a native progress snapshot with the wizard task kind that was running when it was taken,
 * copying each base field from the given progress.
 */
using Clt.ArchiveBackup;

namespace Garvanex.ArchiveBackupWizard
{
    public class ClientPogress : SessionProgress
    {
        #region Public Property

        public TaskKind TaskKind { get; set; }

        #endregion

        #region Construction

        public ClientPogress(SessionProgress progress)
        {
            hResult = progress.hResult;
            ProcessedSize = progress.ProcessedSize;
            Status = progress.Status;
            Streams = progress.Streams;
            TotalSize = progress.TotalSize;
            Tracks = progress.Tracks;
        }
        #endregion
    }
}

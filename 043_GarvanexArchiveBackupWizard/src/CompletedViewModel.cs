/*
 * Fills the three texts of the wizard's final page for each way a backup can end: completed,
 * cancelled, interrupted with saved files, or paused with the task saved. Every Set method first
 * rebuilds a private Data snapshot from the wizard session's current progress, and only then reads
 * counts and sizes from it. Callers therefore need no prior setup. In this document,
 * DownloadProgressViewModel and FinishOptionViewModel call a Set method just before switching the
 * wizard flow to Completed. Header, Caption and Description are plain auto-properties that are
 * assigned together.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public class CompletedViewModel : ValidatableViewModel
    {
        /// <summary>
        /// Snapshot owned by this page alone, separate from the progress page's Data. It holds
        /// whatever the last Recalculate loaded and is empty until a Set method runs.
        /// </summary>
        private readonly Data _data;
        private readonly ArchiveBackupViewModel _wizard;

        public CompletedViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.SilentExt;

            _wizard = wizard;
            _data = new Data();
        }

        [NotifyPropertyChanged(false)]
        public string Description { get; set; }

        [NotifyPropertyChanged(false)]
        public string Caption { get; set; }

        [NotifyPropertyChanged(false)]
        public string Header { get; set; }

        /// <summary>
        /// Reset comes first so each call starts from an empty model instead of adding onto an
        /// earlier snapshot. Recalcualte comes last so values read afterwards, such as
        /// ProcessedSize, reflect the progress just loaded.
        /// </summary>
        private void Recalculate()
        {
            this._data.Reset();
            this._data.Update(this._wizard.Session.Progress);
            this._data.Recalcualte();
        }

        public void SetCompeted()
        {
            Recalculate();

            Header  = Properties.Resources.CompletedViewModel_BackupCompleted;
            Caption = Properties.Resources.CompletedViewModel_Backup_created_successfully;
            // Four lines are joined by newlines. Tracks compare completed against all tracks,
            // while streams and files count only selected items on both sides. For example, with 3
            // selected files of which 2 are completed, plus 1 unselected file, the files line gets
            // 2 and 3. The last line shows ProcessedSize through the binary byte formatter.
            Description = string.Join(Environment.NewLine,
                string.Format(Properties.Resources.CompletedViewModel_TracksCompleted_Format,
                    _data.Objects.OfType<Track>().Count(x => x.IsCompleted),
                    _data.Objects.OfType<Track>().Count()),
                string.Format(Properties.Resources.CompletedViewModel_StreamsCompleted_Format,
                    _data.Objects.OfType<Stream>().Count(x => x.IsSelected && x.IsCompleted),
                    _data.Objects.OfType<Stream>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_FilesCompleted_Format,
                    _data.Objects.OfType<File>().Count(x => x.IsSelected && x.IsCompleted),
                    _data.Objects.OfType<File>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_ByetsCopied_Format,
                    _data.ProcessedSize.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter)));
        }

        public void SetCancelled()
        {
            // The snapshot is rebuilt here too, although the cancelled texts use none of its
            // values.
            Recalculate();

            Header = Properties.Resources.CompletedViewModel_Backup_cancelled;
            Caption = Properties.Resources.CompletedViewModel_Backup_cancelled;
            Description = Properties.Resources.CompletedViewModel_No_data_copied;
        }

        public void SetSaved()
        {
            Recalculate();

            Header = Properties.Resources.CompletedViewModel_Backup_interrupted;
            Caption = Properties.Resources.CompletedViewModel_Backup_interrupted;
            // Same four summary lines as SetCompeted; only Header and Caption differ.
            Description = string.Join(Environment.NewLine,
                string.Format(Properties.Resources.CompletedViewModel_TracksCompleted_Format,
                    _data.Objects.OfType<Track>().Count(x => x.IsCompleted),
                    _data.Objects.OfType<Track>().Count()),
                string.Format(Properties.Resources.CompletedViewModel_StreamsCompleted_Format,
                    _data.Objects.OfType<Stream>().Count(x => x.IsSelected && x.IsCompleted),
                    _data.Objects.OfType<Stream>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_FilesCompleted_Format,
                    _data.Objects.OfType<File>().Count(x => x.IsSelected && x.IsCompleted),
                    _data.Objects.OfType<File>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_ByetsCopied_Format,
                    _data.ProcessedSize.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter)));
        }

        public void SetSavedWithProgress()
        {
            Recalculate();

            Header = Properties.Resources.CompletedViewMode_Backup_paused;
            Caption = Properties.Resources.CompletedViewMode_Backup_paused;
            // The four summary lines of SetSaved, plus a fifth stating that the backup task is
            // saved.
            Description = string.Join(Environment.NewLine,
                string.Format(Properties.Resources.CompletedViewModel_TracksCompleted_Format,
                    _data.Objects.OfType<Track>().Count(x => x.IsCompleted),
                    _data.Objects.OfType<Track>().Count()),
                string.Format(Properties.Resources.CompletedViewModel_StreamsCompleted_Format,
                    _data.Objects.OfType<Stream>().Count(x => x.IsSelected && x.IsCompleted),
                    _data.Objects.OfType<Stream>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_FilesCompleted_Format,
                    _data.Objects.OfType<File>().Count(x => x.IsSelected && x.IsCompleted),
                    _data.Objects.OfType<File>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_ByetsCopied_Format,
                    _data.ProcessedSize.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter)),
                Properties.Resources.CompletedViewModel_Backup_task_is_saved);
        }
    }
}

using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Wizards.BackupRestore;

namespace BackupRestoreWizardExample
{
    /// <summary>
    /// Opens the backup and restore wizard in a dialog, as the client does, over the product's data folder
    /// (RALSAVEL_PROGRAMDATA sets it); prints how the dialog closed.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            var viewModel = new BackupRestoreViewModel();
            var result = DialogUtils.ShowDialogView(new BackupRestoreDialogView { ViewModel = viewModel }, null, new DialogOptions(true, FormStartPosition.CenterScreen));
            Console.WriteLine("Data folder {0}: the wizard closed {1}", BackupViewModel.DataDirectory, result?.IsSuccess == true ? "finished" : "cancelled");
        }
    }
}

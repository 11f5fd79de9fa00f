/*
 * Runs BackupRestoreViewModel through its backup and restore flows against the product data folder
 * given by WizardTestBase, asserting the step reached after each Next. Backup walks a whole backup
 * and returns the archive's file name, which the restore tests then put back. Walk checks that
 * Next is enabled, runs it and checks the new step. The slow steps are awaited through Pump with a
 * condition on the current step rather than checked at once. A further test checks that each step
 * kind names a view that can be built and bound.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Wizards.BackupRestore;
using Tests.Net48.Garvanex;
using Xunit;

namespace Tests.Net48.GarvanexWizards
{
    /// <summary>The backup and restore flows of BackupRestoreViewModel, step by step, on the product data folder.</summary>
    [Collection("WinForms")]
    public class BackupRestoreViewModelTests : WizardTestBase
    {
        /// <summary>
        /// The settings file the tests write, and later compare after restoring.
        /// </summary>
        private static string Settings => Path.Combine(DataDirectory, "Config", "settings.xml");

        private static void Walk(BackupRestoreViewModel viewModel, BackupRestoreStepKind expected)
        {
            // If the assertion fails, the message names the step where Next was disabled.
            Assert.True(viewModel.NextCommand.CanExecute(), "Next on " + viewModel.CurrentStep.ViewKind);
            viewModel.NextCommand.Execute();
            Assert.Equal(expected, viewModel.CurrentStep.ViewKind);
        }

        private static string Backup()
        {
            var viewModel = new BackupRestoreViewModel();
            Assert.Equal(BackupRestoreStepKind.Start, viewModel.CurrentStep.ViewKind);
            Assert.Equal(FlowKind.Backup, viewModel.FlowKind);
            Walk(viewModel, BackupRestoreStepKind.BackupOptions);
            Assert.True(viewModel.PreviousCommand.CanExecute());
            // The options step proposes an archive file name before the backup runs.
            Assert.NotNull(viewModel.BackupViewModel.FileName);

            viewModel.NextCommand.Execute();
            // The success step is awaited through Pump with a condition, rather than checked right
            // after Execute.
            Pump(() => Equals(viewModel.CurrentStep.ViewKind, BackupRestoreStepKind.BackupSuccess));

            Assert.Equal(100, viewModel.Percent);
            // Next is disabled once the backup has succeeded.
            Assert.False(viewModel.NextCommand.CanExecute());
            return viewModel.BackupViewModel.FileName;
        }

        [Fact]
        public void EachStepHasAPageViewThatBuildsAndBinds()
        {
            var viewModel = new BackupRestoreViewModel();
            foreach (BackupRestoreStepKind kind in Enum.GetValues(typeof(BackupRestoreStepKind)))
            {
                // Each enum member carries a ViewAttribute naming its page type, and a member
                // without one fails with its name in the message.
                var view = typeof(BackupRestoreStepKind).GetField(kind.ToString()).GetCustomAttribute<ViewAttribute>();
                Assert.True(view != null, "No view for " + kind);
                using (var page = (GarvanexXtraView)Activator.CreateInstance(view.ViewType))
                {
                    page.ViewModel = viewModel;
                    // CreateControl and PerformLayout build the page and lay it out without
                    // showing it.
                    page.CreateControl();
                    page.PerformLayout();
                }
            }
        }

        [Fact]
        public void TheBackupFlowSavesTheDataFolderInARestorePoint()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Settings));
            // A known settings file makes the archive's content checkable.
            File.WriteAllText(Settings, "<settings port=\"8080\" />");

            var fileName = Backup();

            using (var archive = ZipFile.OpenRead(fileName))
                Assert.Contains("Config/settings.xml", archive.Entries.Select(x => x.FullName));
        }

        [Fact]
        public void TheRestoreFlowPutsTheChosenRestorePointBack()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Settings));
            File.WriteAllText(Settings, "<settings port=\"8080\" />");
            var fileName = Backup();
            // The file is changed after the backup, so restoring must bring back 8080.
            File.WriteAllText(Settings, "<settings port=\"9090\" />");

            var viewModel = new BackupRestoreViewModel { FlowKind = FlowKind.Restore };
            Assert.Equal(BackupRestoreStepKind.Start, viewModel.CurrentStep.ViewKind);
            Walk(viewModel, BackupRestoreStepKind.RestorePoints);
            // The proposed restore point is the archive just made.
            Assert.Equal(fileName, viewModel.RestoreViewModel.RestorePoint);
            Walk(viewModel, BackupRestoreStepKind.RestoreOptions);
            Assert.Contains("Config", viewModel.RestoreViewModel.RestoreItems.Select(x => x.Name));

            foreach (var item in viewModel.RestoreViewModel.RestoreItems)
                item.IsSelected = false;
            viewModel.Update();
            // With no item selected, Next is disabled; Update makes the command read that again.
            Assert.False(viewModel.NextCommand.CanExecute());
            // Only the Config item is restored.
            viewModel.RestoreViewModel.RestoreItems.Single(x => x.Name == "Config").IsSelected = true;

            viewModel.NextCommand.Execute();
            Pump(() => Equals(viewModel.CurrentStep.ViewKind, BackupRestoreStepKind.RestoreSuccess));

            Assert.Equal("<settings port=\"8080\" />", File.ReadAllText(Settings));
        }

        [Fact]
        public void ForTheProductType865TheRestoreAsksFirstAndADeclinedWarningKeepsThePage()
        {
            // The ProductType file makes this flow add the RestoreOptions2 step and a confirmation
            // before restoring.
            File.WriteAllText(Path.Combine(DataDirectory, "ProductType"), "865");
            Backup();
            var viewModel = new BackupRestoreViewModel { FlowKind = FlowKind.Restore };
            Walk(viewModel, BackupRestoreStepKind.RestorePoints);
            Walk(viewModel, BackupRestoreStepKind.RestoreOptions);
            Walk(viewModel, BackupRestoreStepKind.RestoreOptions2);

            using (var answers = new UiAnswers(DialogResult.No))
            {
                viewModel.NextCommand.Execute();
                // UiAnswers answered exactly one dialog, with No.
                Assert.Equal(1, answers.Shown);
            }

            // The declined warning leaves the wizard on RestoreOptions2.
            Assert.Equal(BackupRestoreStepKind.RestoreOptions2, viewModel.CurrentStep.ViewKind);
            // RestartCommand goes back to the start and switches the flow to backup.
            viewModel.RestartCommand.Execute();
            Assert.Equal(FlowKind.Backup, viewModel.FlowKind);
            Assert.Equal(BackupRestoreStepKind.Start, viewModel.CurrentStep.ViewKind);
        }
    }
}

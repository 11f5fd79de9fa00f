/*
 * Wires the backup wizard's finish-option page to its view model. Four check boxes form one group
 * whose value is a FinishOption, and the footer buttons are bound to commands. The group is built
 * in the constructor, but bindings are registered only when the ViewModelBinding event fires.
 */
using System;
using Garvanex.Controls.Helpers;
using DevExpress.XtraEditors;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// 歸檔備份精靈中的檔案處理選項頁面。
    /// </summary>
    public partial class FinishOptionPageView : PageView
    {
        private readonly CheckEditGroup<FinishOption?> _radioEditGroup;

        /// <summary>
        /// 建構式。
        /// </summary>
        public FinishOptionPageView()
        {
            // Must run first, because the check edits added to the group below are created here.
            InitializeComponent();

            // The nullable value type lets the group carry null as well as the four mapped
            // options.
            _radioEditGroup = new CheckEditGroup<FinishOption?>
            {
                {_saveAll.CheckEdit,    FinishOption.SaveSession},
                {_saveFiles.CheckEdit,  FinishOption.SaveFiles},
                {_removeFiles.CheckEdit,FinishOption.Cleanup},
                {_continue.CheckEdit,   FinishOption.Continue}
            };

            ViewModelBinding += FinishOptionPageView_ViewModelBinding;
        }

        /// <summary>
        /// 註冊值綁定。
        /// </summary>
        private void FinishOptionPageView_ViewModelBinding(object sender, EventArgs e)
        {
            ControlBindings.AddCommandBinding(
                _previous,
                ArchiveBackupViewModel,
                x => x.PreviousCommand);

            // Next runs the OkCommand of FinishOptions, not a command on the wizard view model
            // itself.
            ControlBindings.AddCommandBinding(
                _next,
                ArchiveBackupViewModel.FinishOptions,
                x => x.OkCommand);

            ControlBindings.AddCommandBinding(
                _cancel,
                ArchiveBackupViewModel,
                x => x.CancelCommand);

            ControlBindings.AddCommandBinding(
                _finish,
                ArchiveBackupViewModel,
                x => x.ExitCommand);

            // Links the group's selected Value to FinishOptions.Option through property-change
            // notification.
            ControlBindings.AddNotifyPropertyChangedBinding(
                _radioEditGroup,
                x => x.Value,
                ArchiveBackupViewModel.FinishOptions,
                x => x.Option);
        }
    }
}

/*
 * Shows a wizard page for picking a start and end time and a list of tracks, with Previous, Next,
 * Cancel and Finish buttons. The constructor builds the controls, sets the date and time editors
 * to buffered change events and subscribes to ViewModelBinding. When that event fires, the handler
 * casts the view model, binds each footer button to a command and binds both date-time editors to
 * the ChannelSelection start and end values. It then registers error display for both the view
 * model and ChannelSelection, and gives the track list the selection table.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// View for channel selection page.
    /// </summary>
    public partial class ChannelSelectionPageView : PageView
    {
        /// <summary>
        /// Initialize view.
        /// </summary>
        public ChannelSelectionPageView()
        {
            InitializeComponent();

            // Buffered mode delays EditValueChanged until input settles, so the OnPropertyChanged
            // bindings below do not push every keystroke to the view model.
            _startTime.DateEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            _startTime.TimeEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;

            _endTime.DateEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            _endTime.TimeEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;

            // Bindings need ViewModel, which is not set during construction, so they are created
            // when ViewModelBinding fires instead.
            ViewModelBinding += TrackPreSelectionPageView_ViewModelBinding;
        }

        private void TrackPreSelectionPageView_ViewModelBinding(object sender, EventArgs e)
        {
            // A view model of another type throws InvalidCastException here.
            ArchiveBackupViewModel viewModel = (ArchiveBackupViewModel)ViewModel;

            // bind commands
            ControlBindings.AddCommandBinding(_previous, ArchiveBackupViewModel, x => x.PreviousCommand, BindingOptions.AllowNull, BindingOptions.CanEnforceNull);
            ControlBindings.AddCommandBinding(_next, ArchiveBackupViewModel, x => x.NextCommand, BindingOptions.CanEnforceNull, BindingOptions.CanEnforceNull);
            ControlBindings.AddCommandBinding(_cancel, ArchiveBackupViewModel, x => x.CancelCommand, BindingOptions.CanEnforceNull, BindingOptions.CanEnforceNull);
            ControlBindings.AddCommandBinding(_finish, ArchiveBackupViewModel, x => x.ExitCommand, BindingOptions.AllowNull, BindingOptions.CanEnforceNull);

            // Each editor's date part and time part bind separately to the Date and Time of the
            // same model value, so either part can change without resetting the other.
            ControlBindings.AddBinding(_startTime.DateEdit, x => x.EditValue, viewModel.ChannelSelection, x => x.StartDateTime.Date, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false);

            ControlBindings.AddBinding(_startTime.TimeEdit, x => x.EditValue, viewModel.ChannelSelection, x => x.StartDateTime.Time, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false);

            ControlBindings.AddBinding(_endTime.DateEdit, x => x.EditValue, viewModel.ChannelSelection, x => x.EndDateTime.Date, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false);

            ControlBindings.AddBinding(_endTime.TimeEdit, x => x.EditValue, viewModel.ChannelSelection, x => x.EndDateTime.Time, null, null, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false);

            // One error manager per data source, so validation errors from the top-level view
            // model and from ChannelSelection both show on this page.
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });

            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = viewModel.ChannelSelection });

            // DataSource binding for List
            _trackList.ViewModel = viewModel.ChannelSelection.Table;
        }
    }
}

/*
 * Binds the download progress page to the wizard view model. On binding, the footer buttons are
 * tied to the wizard commands, the marquee and progress bar follow DownloadProgress, an error
 * manager is registered, and the track list gets the progress table. On unbinding, taskbar
 * progress is turned off and the track list is detached.
 */
using System;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard
{
    public partial class DownloadProgressPageView : PageView
	{
		public DownloadProgressPageView()
		{
			InitializeComponent();

			ViewModelBinding += TrackPreSelectionPageView_ViewModelBinding;
			ViewModelUnbinding += SessionProgressPageView_ViewModelUnbinding;
		}

		void SessionProgressPageView_ViewModelUnbinding(object sender, EventArgs e)
		{
			// Turned back on each time a view model is bound.
			_progress.ShowProgressInTaskBar = false;
            _trackList.ViewModel = null;
		}

		void TrackPreSelectionPageView_ViewModelBinding(object sender, EventArgs e)
		{
            var viewModel = (ArchiveBackupViewModel)ViewModel;
			_progress.ShowProgressInTaskBar = true;

            // Cancel passes GreyedOut as its first option, where the other three buttons pass
            // Hidden.
            ControlBindings.AddCommandBinding(_previous, ArchiveBackupViewModel, x => x.PreviousCommand, BindingOptions.Hidden, BindingOptions.GreyedOut);
            ControlBindings.AddCommandBinding(_next, ArchiveBackupViewModel, x => x.NextCommand, BindingOptions.Hidden, BindingOptions.GreyedOut);
            ControlBindings.AddCommandBinding(_cancel, ArchiveBackupViewModel, x => x.CancelCommand, BindingOptions.GreyedOut, BindingOptions.GreyedOut);
            ControlBindings.AddCommandBinding(_finish, ArchiveBackupViewModel, x => x.ExitCommand, BindingOptions.Hidden, BindingOptions.GreyedOut);


            ControlBindings.AddOneWayBinding(_marque, x => x.EditValue, viewModel, x => x.DownloadProgress.ProgressText);
            // Stopped is the negation of IsBusy, so the marquee runs only while busy.
            ControlBindings.AddOneWayBinding(_marque, x => x.Stopped, viewModel, x => x.DownloadProgress.IsBusy, x => !x);

            ControlBindings.AddOneWayBinding(_progress, x => x.FlowAnimationEnabled, viewModel, x => x.DownloadProgress.IsBusy);
            ControlBindings.AddOneWayBinding(_progress, x => x.EditValue, viewModel, x => x.DownloadProgress.Progress);
            // The progress bar and the marquee both display ProgressText.
            ControlBindings.AddOneWayBinding(_progress, x => x.DisplayText, viewModel, x => x.DownloadProgress.ProgressText);


		    ControlBindings.Register(new Controls.Helpers.DxPropertyErrorManager(this)
		    {
		        DataSource = ViewModel
		    });

		    _trackList.ViewModel = viewModel.DownloadProgress.Table;
		}
	}
}

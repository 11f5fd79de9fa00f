/*
 * Shows the restore points by file name while the view model keeps their full paths, so a list
 * index maps back to a path in RestorePoints. Selection is kept in step both ways: an action
 * binding moves the selection when RestorePoint changes, and a user's choice sets RestorePoint.
 * _filling marks the times the view itself changes the list or selection, so those changes are not
 * written back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>The restore points page: the restore points in the Backups folder, newest first; the selected one is restored.</summary>
	public class RestorePointsView : BackupRestorePageView
	{
		private readonly ListBox _points;
		private bool _filling;

		public RestorePointsView()
		{
			_header.Text = "Restore the server configuration";
			_points = new ListBox { Name = "_points", Dock = DockStyle.Fill };
			AddContent(NewLabel("_pointsCaption", "Restore points:"), _points);
		}

		private RestoreViewModel RestoreViewModel => BackupRestoreViewModel.RestoreViewModel;

		protected override void BindViewModel()
		{
			base.BindViewModel();

			ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand, Bind.Update);

			// The list is filled from RestorePoints and shows RestorePoint; only the user's choice is written back.
			ListChangedEventHandler changed = (s, e) => Fill();
			RestoreViewModel.RestorePoints.ListChanged += changed;
			ControlBindings.Register(() => RestoreViewModel.RestorePoints.ListChanged -= changed);
			ControlBindings.AddActionBinding(this, RestoreViewModel, x => x.RestorePoint, (view, viewModel) => view.Select(viewModel.RestorePoint));
			_points.SelectedIndexChanged += Points_SelectedIndexChanged;
			ControlBindings.Register(() => _points.SelectedIndexChanged -= Points_SelectedIndexChanged);
			Fill();
		}

		private void Fill()
		{
			_filling = true;
			_points.Items.Clear();
			foreach (var point in RestoreViewModel.RestorePoints)
				_points.Items.Add(Path.GetFileName(point));
			_filling = false;
			// Clearing the items also clears the selection, so it is set again from RestorePoint
			// after the refill.
			Select(RestoreViewModel.RestorePoint);
		}

		private void Select(string restorePoint)
		{
			_filling = true;
			// IndexOf gives -1 for a point no longer listed, which clears the selection just as
			// null does.
			_points.SelectedIndex = restorePoint == null ? -1 : RestoreViewModel.RestorePoints.IndexOf(restorePoint);
			_filling = false;
		}

		private void Points_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An index of -1 (cleared list or no selection) writes nothing, so RestorePoint keeps
			// its value.
			if (_filling || _points.SelectedIndex < 0)
				return;
			RestoreViewModel.RestorePoint = RestoreViewModel.RestorePoints[_points.SelectedIndex];
			BackupRestoreViewModel.Update();
		}
	}
}

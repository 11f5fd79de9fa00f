/*
 * Shows the parts of the chosen restore point as a checked list and writes each check back to the
 * matching RestoreItem. Fill rebuilds the list whenever RestoreItems changes, and _filling keeps
 * that rebuild from being written back. Both handlers are registered with ControlBindings, which
 * removes them along with the command bindings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>The restore options page: the parts of the chosen restore point, each restored when checked.</summary>
	public class RestoreOptionsView : BackupRestorePageView
	{
		private readonly CheckedListBox _parts;
		/// <summary>
		/// True only while Fill rebuilds the list, so any ItemCheck raised then is ignored and does
		/// not touch IsSelected.
		/// </summary>
		private bool _filling;

		public RestoreOptionsView()
		{
			_header.Text = "Restore the server configuration";
			_parts = new CheckedListBox { Name = "_parts", Dock = DockStyle.Fill, CheckOnClick = true };
			AddContent(NewLabel("_partsCaption", "Parts to restore:"), _parts);
		}

		private RestoreViewModel RestoreViewModel => BackupRestoreViewModel.RestoreViewModel;

		protected override void BindViewModel()
		{
			base.BindViewModel();

			ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand, Bind.Update);

			// The list is filled from RestoreItems; a check sets the item's IsSelected, and Next follows.
			ListChangedEventHandler changed = (s, e) => Fill();
			RestoreViewModel.RestoreItems.ListChanged += changed;
			ControlBindings.Register(() => RestoreViewModel.RestoreItems.ListChanged -= changed);
			_parts.ItemCheck += Parts_ItemCheck;
			ControlBindings.Register(() => _parts.ItemCheck -= Parts_ItemCheck);
			Fill();
		}

		private void Fill()
		{
			_filling = true;
			_parts.Items.Clear();
			// Items are added in RestoreItems order, so a list index is also the index of its
			// RestoreItem.
			foreach (var item in RestoreViewModel.RestoreItems)
				_parts.Items.Add(item.Name, item.IsSelected);
			_filling = false;
		}

		private void Parts_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (_filling)
				return;
			// ItemCheck is raised before the box's own state changes, so the new state comes from
			// e.NewValue, not from the control.
			RestoreViewModel.RestoreItems[e.Index].IsSelected = e.NewValue == CheckState.Checked;
			BackupRestoreViewModel.Update();
		}
	}
}

/*
 * Wizard page showing the GPU table, a read-only rendering device picker and Change and Cancel
 * buttons. On binding it wires these controls to a HardwareWizardViewModel, and on unbinding it
 * detaches the table and clears every control binding.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Drawing;
using System.Drawing;
using DevExpress.XtraEditors;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.Controls;
using DevExpress.XtraGrid.Registrator;
using DevExpress.Utils;
using Garvanex.Wizards.Wizards.HardwareWizard;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
	public partial class GpuViewView : PageView
	{
		public GpuViewView()
		{
			InitializeComponent();

			ViewModelBinding += GpuRenderingStatusViewView_ViewModelBinding;
			ViewModelUnbinding += GpuRenderingStatusViewView_ViewModelUnbinding;

			// The bitmap is copied out of the shield icon, so the icon can be disposed right away
			// while the button keeps the image.
			using (var icon = new IconEx(IconEx.SystemIcons.Shield, new Size(16, 16)))
			{
				_elevate.Image = icon.Icon.ToBitmap();
			}

			Garvanex.Controls.Helpers.LookupHelpers.DefaultUi(_renderingDevice.Properties);
			Garvanex.Controls.Helpers.LookupHelpers.FormatForLookupEntry(_renderingDevice.Properties);

			_renderingDevice.Properties.HandleEmptyText = true;
			_renderingDevice.Properties.HandleNotInList = true;
			_renderingDevice.Properties.AllowNullInput = DefaultBoolean.False;
		}

		private void GpuRenderingStatusViewView_ViewModelBinding(object sender, EventArgs e)
		{
			// The cast throws if the bound view model is not a HardwareWizardViewModel.
			var vm = (HardwareWizardViewModel)ViewModel;

			// One-way binding: the editor follows RenderingDeviceId changes but never writes back,
			// which matches its read-only setting.
			ControlBindings
				.AddOneWayNotifyPropertyChangedBinding(_renderingDevice, o => o.EditValue, vm, o => o.RenderingDeviceId, null);

			// Each interface id serves as its own value and is shown by the GPU name the view
			// model returns for it.
			_renderingDevice.Properties.DataSource = vm.RenderingDevicesInterfaceIds
				.ToLookupEntryList(
					x => x,
					x => vm.GetGpuName(x));

			ControlBindings
				.AddCommandBinding(_elevate, vm.ElevateCommand);
			ControlBindings
				.AddCommandBinding(_cancel, vm.ExitCommand);

			_gpuTableView.ViewModel = vm.GpuTable;
		}

		private void GpuRenderingStatusViewView_ViewModelUnbinding(object sender, EventArgs e)
		{
			_gpuTableView.ViewModel = null;
			ControlBindings.Clear();
		}
	}
}

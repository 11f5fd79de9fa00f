/*
 * Binds the GPU settings page to a HardwareWizardViewModel when one is attached and removes those
 * bindings when it is detached. On binding, the rendering-device lookup is filled with the view
 * model's interface ids, shown by name through GetGpuName and bound to RenderingDeviceId. The
 * footer buttons are wired to the view model's commands, and the embedded GPU table receives the
 * view model's GpuTable. Unbinding clears the table's view model and all control bindings.
 */
using System;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    public partial class GpuManageView : PageView
    {
        public GpuManageView()
        {
            InitializeComponent();

            ViewModelBinding += GpuRenderingStatusView_ViewModelBinding;
            ViewModelUnbinding += GpuRenderingStatusView_ViewModelUnbinding;

            Garvanex.Controls.Helpers.LookupHelpers.DefaultUi(_renderingDevice.Properties);
            _renderingDevice.Properties.FormatForLookupEntry();
            _renderingDevice.Properties.HandleEmptyText = true;
            _renderingDevice.Properties.HandleNotInList = true;
            _renderingDevice.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            // Along with HandleNotInList above, this lets an id missing from the lookup list still
            // show a GPU name.
            _renderingDevice.Properties.NotInList += Properties_NotInList;
        }

        /// <summary>
        /// Does nothing if no view model is attached or the value is not a string; otherwise it
        /// replaces the display text only when GetGpuName returns a non-empty name.
        /// </summary>
        private void Properties_NotInList(object sender, LookupHelpers.RepositoryItemLookUpEditManager.NotInListEventArgs e)
        {
            var vm = (HardwareWizardViewModel) ViewModel;
            if (vm == null)
            {
                return;
            }

            var id = e.Value as string;
            if (id == null)
            {
                return;
            }

            var name = vm.GetGpuName(id);
            if (!string.IsNullOrEmpty(name))
            {
                e.DisplayText = name;
            }
        }

        private void GpuRenderingStatusView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _gpuTableView.ViewModel = null;
            ControlBindings.Clear();
        }

        private void GpuRenderingStatusView_ViewModelBinding(object sender, EventArgs e)
        {
            // The cast throws if the attached view model is not a HardwareWizardViewModel.
            var vm = ((HardwareWizardViewModel) ViewModel);
            _renderingDevice.Properties.DataSource = vm.RenderingDevicesInterfaceIds
                .ToLookupEntryList(x => x, x => vm.GetGpuName(x));

            ControlBindings.AddBinding(_renderingDevice, x => x.EditValue, vm, x => x.RenderingDeviceId,
                dataSourceUpdateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // With Never, the Visible state flows only from HasLog to the button and is never
            // written back.
            ControlBindings.AddBinding(_showLog, x => x.Visible, vm, x => x.HasLog,
                dataSourceUpdateMode: System.Windows.Forms.DataSourceUpdateMode.Never);

            ControlBindings.AddCommandBinding(_testGpu, vm.NextCommand);
            ControlBindings.AddCommandBinding(_showLog, vm.ShowLogCommand);
            ControlBindings.AddCommandBinding(_cancel, vm.CancelCommand);
            ControlBindings.AddCommandBinding(_ok, vm.ApplyCommand);

            _gpuTableView.ViewModel = vm.GpuTable;
        }
    }
}

/*
 * Binds the GPU test page to a HardwareWizardViewModel: the Test button runs its NextCommand,
 * Cancel runs CancelCommand, and the embedded table shows its GpuTable; unbinding detaches all
 * three.
 */
using System;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    public partial class GpuTestView : PageView
    {
        public GpuTestView() : base()
        {
            this.InitializeComponent();
            this.ViewModelBinding += GpuRenderingStatusView_ViewModelBinding;
            this.ViewModelUnbinding += GpuRenderingStatusView_ViewModelUnbinding;
        }

        private void GpuRenderingStatusView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Detaches the table from the old model before command bindings are cleared.
            this._gpuTableView.ViewModel = null;
            this.ControlBindings.Clear();
        }

        private void GpuRenderingStatusView_ViewModelBinding(object sender, EventArgs e)
        {
            // A view model of any other type makes this cast throw.
            HardwareWizardViewModel viewModel = (HardwareWizardViewModel)this.ViewModel;
            this.ControlBindings.AddCommandBinding(_test, viewModel.NextCommand);
            this.ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);

            this._gpuTableView.ViewModel = viewModel.GpuTable;
        }
    }
}

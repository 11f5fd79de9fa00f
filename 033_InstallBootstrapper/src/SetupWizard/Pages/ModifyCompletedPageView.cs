/*
 * Shows a finished page: one step item, already marked done, and an Exit button bound to the
 * shared view model's exit command. Cancel, Next and Previous are hidden in the designer.
 */
using System;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public partial class ModifyCompletedPageView : SetupWizardPageView
    {
        public ModifyCompletedPageView()
        {
            InitializeComponent();
        }

        private void WelcomePageView_Load(object sender, EventArgs e)
        {
            // On Load, the scroll container shrinks to the steps table's minimum height, so the
            // single done item leaves no empty scroll area.
            _steps.Height = _stepsTable.MinimumSize.Height;
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddCommandBinding(_exit, SetupWizardViewModel.ExitCommand, BindingOptions.Enabled, null);
        }

        protected override void UnbindViewModel()
        {
            base.UnbindViewModel();
        }
    }
}

/*
 * Shows a finished page: a single step item already marked done, with Exit as its only active
 * button. When the page loads, the steps area is sized to fit its table.
 */
using System;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public partial class UpgradeCompletedPageView : SetupWizardPageView
    {
        public UpgradeCompletedPageView()
        {
            InitializeComponent();
        }

        private void WelcomePageView_Load(object sender, EventArgs e)
        {
            // Matching the table's minimum height keeps the scroll container from showing blank
            // space below the one item.
            _steps.Height = _stepsTable.MinimumSize.Height;
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddCommandBinding(_exit, SetupWizardViewModel.ExitCommand, BindingOptions.Enabled, null);
        }
    }
}

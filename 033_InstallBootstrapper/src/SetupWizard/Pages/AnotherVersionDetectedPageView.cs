/*
 * Shows an error page with no user choice. Its header, caption and message labels take their text
 * from the shared wizard view model's error properties, and Exit is its only active button,
 * because the designer hides Cancel, Next and Previous.
 */
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public partial class AnotherVersionDetectedPageView : SetupWizardPageView
    {
        public AnotherVersionDetectedPageView()
        {
            InitializeComponent();
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            // Each label's Text follows its view-model property, so the page can be reused for any
            // error the view model reports.
            ControlBindings.AddBinding(_header, x => x.Text, SetupWizardViewModel, x => x.ErrorHeader, null, null, DataSourceUpdateMode.OnPropertyChanged, false);
            ControlBindings.AddBinding(_errorMessage, x => x.Text, SetupWizardViewModel, x => x.ErrorMessage, null, null, DataSourceUpdateMode.OnPropertyChanged, false);
            ControlBindings.AddBinding(_errorCaption, x => x.Text, SetupWizardViewModel, x => x.ErrorCaption, null, null, DataSourceUpdateMode.OnPropertyChanged, false);
            // Exit's enabled state is tied to the view model's exit command.
            ControlBindings.AddCommandBinding(_exit, SetupWizardViewModel.ExitCommand, BindingOptions.Enabled, null);
        }
    }
}

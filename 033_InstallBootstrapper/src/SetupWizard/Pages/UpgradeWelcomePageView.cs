/*
 * Shows a welcome page where a single check editor selects the wizard flow. The constructor wraps
 * the editor in a group that maps it to WizardFlow.Upgrade. Binding then links the group's value
 * to the view model's WizardFlow and wires Previous, Next and Cancel to the matching commands.
 */
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public partial class UpgradeWelcomePageView : SetupWizardPageView
    {
        /// <summary>
        /// Holds the group that turns the check editor's state into a WizardFlow value. It must
        /// outlive the constructor because the binding in BindViewModel refers to it.
        /// </summary>
        [UsedImplicitly]
        private readonly CheckEditGroup<WizardFlow> _radioEditGroup;

        public UpgradeWelcomePageView()
        {
            InitializeComponent();
            // The group is filled after InitializeComponent, because _upgrade does not exist until
            // the designer code creates it.
            var group = new CheckEditGroup<WizardFlow>();
            group.Add(_upgrade, WizardFlow.Upgrade);
            _radioEditGroup = group;
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            // Changes flow both ways on property change. Ticking the editor sets the view model's
            // WizardFlow, and a flow set elsewhere updates the editor.
            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, SetupWizardViewModel, x => x.WizardFlow, null, null, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_previous, SetupWizardViewModel.PreviousCommand, BindingOptions.Enabled, null);
            ControlBindings.AddCommandBinding(_next, SetupWizardViewModel.NextCommand, BindingOptions.Enabled, null);
            ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel.CancelCommand, BindingOptions.Enabled, null);
        }
    }
}

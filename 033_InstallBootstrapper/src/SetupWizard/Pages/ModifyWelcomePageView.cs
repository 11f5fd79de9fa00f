using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    /// <summary>
    /// Welcome page for existing installations.
    /// </summary>
    public partial class ModifyWelcomePageView : SetupWizardPageView
    {
        /// <summary>
        /// Dirty fix using ReSharper. Put it there so it is an instance field
        /// and could be bound, we don't need a reference to it.
        /// </summary>
        [UsedImplicitly] private readonly CheckEditGroup<WizardFlow> _radioEditGroup;

        public ModifyWelcomePageView()
        {
            InitializeComponent();

            // Map each check edit to a WizardFlow value. The group's Value is what gets bound to
            // the view model.
            _radioEditGroup = new CheckEditGroup<WizardFlow>
            {
                { _modify, WizardFlow.Modify },
                { _uninstall, WizardFlow.Uninstall },
            };

            // Start with uninstall selected and modify enabled. From this state, either flow
            // can be chosen.
            _uninstall.Enabled = true;
            _uninstall.EditValue = true;
            _modify.Enabled = true;
            _modify.EditValue = false;
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            // Two-way binding: either side pushes changes on every property change.
            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, SetupWizardViewModel, x => x.WizardFlow, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_previous, SetupWizardViewModel.PreviousCommand, BindingOptions.OneWayToSource, null);
            ControlBindings.AddCommandBinding(_next, SetupWizardViewModel.NextCommand, BindingOptions.OneWayToSource, null);
            ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel.CancelCommand, BindingOptions.OneWayToSource, null);
        }
    }
}

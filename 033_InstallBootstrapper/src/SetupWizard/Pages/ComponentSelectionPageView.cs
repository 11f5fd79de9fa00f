using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using static Garvanex.Controls.Helpers.LookupHelpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvanex.Controls;
using Install.Bootstrapper.Properties;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    /// <summary>
    /// Represents a page within the setup wizard that gives users the ability to modify the
    /// installation of the software instance through the selection of major features that can
    /// be included or excluded from the installation.
    /// </summary>
    public partial class ComponentSelectionPageView : SetupWizardPageView
    {
        private readonly RepositoryItemLookUpEditManager _languageManager;
        private bool _userCheckPending;

        public ComponentSelectionPageView()
        {
            InitializeComponent();

            _components.GarvanexTreeList.NodeChanged += GarvanexTreeList_NodeChanged;
            _components.GarvanexTreeList.AfterCheckNode += GarvanexTreeListView_AfterCheckNode;
            _components.GarvanexTreeList.BeforeCheckNode += GarvanexTreeListView_BeforeCheckNode;

            _language.Properties.FormatForLookupEntry();
            _languageManager = new RepositoryItemLookUpEditManager(_language.Properties);

            ViewModelBinding += ComponentSelectionPageView_ViewModelBinding;
            ViewModelUnbinding += ComponentSelectionPageView_ViewModelUnbinding;
        }

        /// <summary>
        /// Re-sync a node's check mark from the view model whenever its checked state changes.
        /// SelectedIds decides what is shown, except for a user check that is still being pushed.
        /// </summary>
        private void GarvanexTreeList_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Skipped while unbound, because SetupWizardViewModel is not available then.
            if(IsBound && !_userCheckPending && e.ChangeType == NodeChangeTypeEnum.CheckedState)
            {
                var id = (string)e.Node.GetValue("Id");
                e.Node.Checked = SetupWizardViewModel.SelectedIds.Contains(id);
            }
        }

        /// <summary>
        /// Clearing the data source and unsubscribing are repeated in UnbindViewModel. Removing a
        /// delegate that is no longer attached is a no-op.
        /// </summary>
        private void ComponentSelectionPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _components.DataSource = null;
            SetupWizardViewModel.FeaturesChanged -= SetupWizardViewModel_FeaturesChanged;
        }

        private void ComponentSelectionPageView_ViewModelBinding(object sender, EventArgs e)
        {
            ControlBindings.AddCommandBinding(_previous, SetupWizardViewModel, x => x.PreviousCommand, BindingOptions.OneWayToSource, BindingOptions.UpdateControlCanExecutePropertyChanged);
            ControlBindings.AddCommandBinding(_next, SetupWizardViewModel, x => x.NextCommand, BindingOptions.OneWayToSource, BindingOptions.UpdateControlCanExecutePropertyChanged);
            ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel, x => x.CancelCommand, BindingOptions.OneWayToSource, BindingOptions.UpdateControlCanExecutePropertyChanged);

            // Assign the data source before subscribing to FeaturesChanged, so the handler can
            // find the nodes it updates.
            _components.DataSource = SetupWizardViewModel.Features;

            ControlBindings.AddOneWayBinding(_info, x => x.Text, SetupWizardViewModel, x => x.BytesRequired,
                x => string.Format(Resources.ComponentSelectionPageView_FreeSpaceRequiredFormat, x.FormatWith(UiGlobals.FormaterCollection.BinaryBytesFormatter, null)));

            // check if any product languages are available
            // if not we hide it
            if(!SetupWizardViewModel.IsProductLanguagesAvailable)
            {
                // Hide the label together with the editor so no empty caption remains.
                _language.Visible = false;
                _installLanguageLabel.Visible = false;
            }
            else
            {
                _languageManager.BindLookupEditSource(SetupWizardViewModel.Locales);
                _language.Properties.UpdateRowCount(10);
                ControlBindings.AddBinding(_language, x => x.EditValue, SetupWizardViewModel, x => x.Locale);
            }

            SetupWizardViewModel.FeaturesChanged += SetupWizardViewModel_FeaturesChanged;
        }


        /// <summary>
        /// Event handler for the before check event of the component tree view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GarvanexTreeListView_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            if(IsBound)
            {
                var id = (string)e.Node.GetValue("Id");

                // Ask the view model whether the feature may take the requested state. A refusal
                // cancels the check, so the node keeps its current state.
                if(!SetupWizardViewModel.CanUpdateFeature(id, e.State == CheckState.Checked))
                {
                    e.CanCheck = false;
                }
            }

            _userCheckPending = e.CanCheck;
        }

        /// <summary>
        /// Event handler for the feature state changes. Updates component tree node.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void SetupWizardViewModel_FeaturesChanged(object sender, FeatureEventArgs e)
        {
            // Mirror only the Absent and Local planned states into the tree. Any other state
            // leaves the node as it is.
            if(e.Feature.PlannedState == FeatureState.Absent)
            {
                // A null result means the feature has no node in the current data source, so the
                // change is ignored.
                var changedNode = _components.GarvanexTreeList.FindNodeByKeyID(e.Feature.Id);
                if(changedNode != null)
                {
                    changedNode.Checked = false;
                }
            }
            else if(e.Feature.PlannedState == FeatureState.Local)
            {
                var changedNode = _components.GarvanexTreeList.FindNodeByKeyID(e.Feature.Id);
                if(changedNode != null)
                {
                    changedNode.Checked = true;
                }
            }
        }

        /// <summary>
        /// Event handler for the check state change event of the component tree view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GarvanexTreeListView_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Push user checks into the view model only while bound. Events raised while the data
            // source is being set or cleared are ignored.
            _userCheckPending = false;
            if(IsBound)
            {
                var id = (string)e.Node.GetValue("Id");
                SetupWizardViewModel.UpdateFeature(id, e.Node.Checked);
            }
        }

        protected override void UnbindViewModel()
        {
            // Release the lookup manager's subscriptions before the base class tears down the
            // bindings.
            _languageManager.Unsubscribe();
            _components.DataSource = null;
            SetupWizardViewModel.FeaturesChanged -= SetupWizardViewModel_FeaturesChanged;
            base.UnbindViewModel();
        }
    }
}

using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

using Install.Tests;

using System;
using System.Linq.Expressions;

namespace Install.Bootstrapper.SetupWizard.Shared
{
    /// <summary>
    /// This class represents the view of the application that allows the user to
    /// accept or reject the user agreement.
    /// </summary>
    public partial class UserAgreementView : Garvanex.Controls.Controls.GarvanexXtraView, IDialogView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserAgreementView class.
        /// </summary>
        public UserAgreementView()
        {
            // Controls must exist before the binding handlers are attached, because those handlers
            // reach _agreement, _isAccepted, _ok and _cancel directly.
            this.InitializeComponent();

            //Setup events.
            this.ViewModelBinding += this.UserAgreementView_ViewModelBinding;
            this.ViewModelUnbinding += this.UserAgreementView_ViewModelUnbinding;
        }

        private void UserAgreementView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Bindings are cleared on unbinding so that the next ViewModelBinding adds a single
            // fresh set instead of a second one on top of the old.
            this.ControlBindings.Clear();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the accept text for the UI.
        /// </summary>
        public String AcceptText
        {
            get
            {
                return this._isAccepted.Text;
            }
            set
            {
                // This sets the check edit's Text, not its EditValue; the tick state is bound
                // separately to IsAccepted.
                this._isAccepted.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption displayed in this page of the wizard.
        /// </summary>
        public String Caption
        {
            get
            {
                return this._caption.Text;
            }
            set
            {
                this._caption.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the description displayed in this page of the wizard.
        /// </summary>
        public String Description
        {
            get
            {
                return this._description.Text;
            }
            set
            {
                this._description.Text = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds the controls of this view to the user agreement view model.
        /// </summary>
        private void UserAgreementView_ViewModelBinding(object sender, EventArgs e)
        {
            // Hard cast: a view model of any other type throws here, unlike DialogViewModel, which
            // yields null.
            var model = (UserAgreementViewModel)this.ViewModel;
            this.ControlBindings.AddActionBinding(this._agreement, model, x => x.AgreementPath, (control, mod) =>
            {
                try
                {
                    // Any load failure is swallowed, so a missing or unreadable agreement file
                    // never stops the wizard page from binding.
                    control.LoadDocument(mod.AgreementPath);
                }
                catch (Exception)
                {
                    //dont crash if the document fails to load, just display it empty.
                }

            });
            this.ControlBindings.AddBinding(this._isAccepted, x => x.EditValue, model, x => x.IsAccepted);
            this.ControlBindings.AddCommandBinding(this._ok, model, x => x.OkCommand, BindingOptions.EnableDisableControl, BindingOptions.HideShowControl);
            this.ControlBindings.AddCommandBinding(this._cancel, model, x => x.CancelCommand, BindingOptions.EnableDisableControl, BindingOptions.HideShowControl);
        }

        #endregion

        #region IDialogView Members

        /// <summary>
        /// Gets the dialog view model if the view model is one.
        /// </summary>
        public IDialogViewModel DialogViewModel
        {
            get
            {
                // Null when the current view model does not implement IDialogViewModel.
                return this.ViewModel as IDialogViewModel;
            }
        }

        /// <summary>
        /// Gets the accept button on the dialog view  this is the OK button.
        /// </summary>
        public System.Windows.Forms.IButtonControl AcceptButton
        {
            get
            {
                return this._ok;
            }
        }

        /// <summary>
        /// Gets the cancel button on the dialog view.
        /// </summary>
        public System.Windows.Forms.IButtonControl CancelButton
        {
            get
            {
                return this._cancel;
            }
        }

        #endregion
    }
}

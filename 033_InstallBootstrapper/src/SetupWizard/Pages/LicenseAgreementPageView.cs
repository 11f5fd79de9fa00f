/*
 * Shows the license text read-only in a rich edit viewer and ties the accept checkbox and
 * navigation buttons to the wizard view model. The constructor removes the context menu and hides
 * paragraph borders. BindViewModel binds previous, next and cancel to the view model's commands,
 * reloads the document whenever LicenseAgreementFilename changes, and binds the checkbox to
 * IsLicenseAgreementAccepted.
 */
using Garvanex.Controls;
using Garvanex.Drawing;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Resources;
using Install.Bootstrapper.Properties;
using System;
using System.Linq.Expressions;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    /// <summary>
    /// 使用許諾ページのビューを表します。
    /// </summary>
    public partial class LicenseAgreementPageView : SetupWizardPageView
    {
        #region コンストラクタ

        /// <summary>
        /// ビューのインスタンスを初期化します。
        /// </summary>
        public LicenseAgreementPageView()
        {
            this.InitializeComponent();

            _licenseAgreement.PopupMenuShowing += _licenseAgreement_PopupMenuShowing;
            _licenseAgreement.Options.DocumentCapabilities.ParagraphBorders = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
        }

        #endregion

        #region イベント ハンドラ

        void _licenseAgreement_PopupMenuShowing(object sender, DevExpress.XtraRichEdit.PopupMenuShowingEventArgs e)
        {
            // Setting the menu to null stops any right-click menu from appearing over the license
            // text.
            e.Menu = null;
        }

        #endregion

        /// <summary>
        /// ビューモデルとのバインドを行います。
        /// </summary>
        protected override void BindViewModel()
        {
            base.BindViewModel();

            this.ControlBindings.AddCommandBinding(_previous, this.SetupWizardViewModel.PreviousCommand);
            this.ControlBindings.AddCommandBinding(_next, this.SetupWizardViewModel.NextCommand);
            this.ControlBindings.AddCommandBinding(_cancel, this.SetupWizardViewModel.CancelCommand);

            // The action runs with the current LicenseAgreementFilename each time it changes.
            this.ControlBindings.AddActionBinding(_licenseAgreement, this.SetupWizardViewModel, x => x.LicenseAgreementFilename,
                (control, model) =>
                {
                    // Any exception from LoadDocument is caught and discarded, so a missing or
                    // unreadable file does not stop the page from binding.
                    try
                    { control.LoadDocument(model.LicenseAgreementFilename); }
                    catch (Exception)
                    { }
                });
            this.ControlBindings.AddBinding(_isLicenseAgreementAccepted, x => x.Checked, this.SetupWizardViewModel, x => x.IsLicenseAgreementAccepted);
        }
    }
}

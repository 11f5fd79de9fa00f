/*
 * Shows install progress and keeps the user on the page: the designer hides the previous, next and
 * exit buttons, and binding disables cancel. BindViewModel then feeds two one-way bindings from
 * the wizard view model, a percentage label and a marquee bar caption.
 */
using Garvanex.Controls;
using Garvanex.Drawing;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Resources;
using DevExpress.Utils;
using Install.Bootstrapper.Properties;
using System.Linq.Expressions;

namespace Install.Bootstrapper.SetupWizard.Pages
{
    public partial class InstallProgressPageView : SetupWizardPageView
    {
        public InstallProgressPageView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ビューモデルとのバインドを行います。
        /// </summary>
        protected override void BindViewModel()
        {
            base.BindViewModel();

            _cancel.Enabled = false;

            // Each ProgressPercentage value is passed as argument {0} to the resource format
            // string, so that string must hold no higher argument index.
            this.ControlBindings.AddOneWayBinding(_progress, x => x.Text, this.SetupWizardViewModel, x => x.ProgressPercentage, x => string.Format(Install.Bootstrapper.Properties.Resources.InstallProgressPageView_Progress_Format, x));
            this.ControlBindings.AddOneWayBinding(_marqueeProgress, x => x.Text, this.SetupWizardViewModel, x => x.ProgressMessage);
        }
    }
}

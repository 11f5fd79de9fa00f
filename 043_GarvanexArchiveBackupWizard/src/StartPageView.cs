/*
 * Opening wizard page with only a caption and description over the same four-button footer; the
 * constructor builds the controls, then, once the PageView base raises ViewModelBinding, binds
 * Previous, Next, Cancel and Finish to ArchiveBackupViewModel commands.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard
{
    public partial class StartPageView : PageView
    {
        public StartPageView()
        {
            this.InitializeComponent();
            // Binding is tied to this event rather than done inline, so ArchiveBackupViewModel is
            // read only when the base class raises it.
            this.ViewModelBinding += StartPageView_ViewModelBinding;
        }

        private void StartPageView_ViewModelBinding(object sender, EventArgs e)
        {
            this.ControlBindings
                        .AddCommandBinding(this._previous, this.ArchiveBackupViewModel,
                        x => x.PreviousCommand, BindingOptions.Enabled, BindingOptions.Visible);

            this.ControlBindings
                .AddCommandBinding(this._next, this.ArchiveBackupViewModel,
                x => x.NextCommand, BindingOptions.Enabled, BindingOptions.Visible);

            this.ControlBindings
                .AddCommandBinding(this._cancel, this.ArchiveBackupViewModel,
                x => x.CancelCommand, BindingOptions.Enabled, BindingOptions.Visible);

            // The Finish button is driven by ExitCommand.
            this.ControlBindings
                .AddCommandBinding(this._finish, this.ArchiveBackupViewModel,
                x => x.ExitCommand, BindingOptions.Enabled, BindingOptions.Visible);
        }
    }
}

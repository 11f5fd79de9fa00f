/*
 * Wizard page with a caption, description and marquee progress bar over a four-button footer;
 * after building its controls it waits for the PageView base to raise ViewModelBinding, then ties
 * each footer button to an ArchiveBackupViewModel command.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using System;
using System.Windows.Forms;

namespace Garvanex.ArchiveBackupWizard
{
    public partial class SimpleProgressPageView : PageView
    {
        public SimpleProgressPageView()
        {
            // Runs before the handler is attached because the handler reads the button fields
            // created here.
            this.InitializeComponent();
            this.ViewModelBinding += this.SimpleProgressPageView_ViewModelBinding;
        }

        private void SimpleProgressPageView_ViewModelBinding(object sender, EventArgs e)
        {
            // Each command sets its button's Enabled and Visible state.
            this.ControlBindings.AddCommandBinding(this._previous, this.ArchiveBackupViewModel,
                        x => x.PreviousCommand, BindingOptions.Enabled, BindingOptions.Visible);
            this.ControlBindings.AddCommandBinding(this._next, this.ArchiveBackupViewModel,
                        x => x.NextCommand, BindingOptions.Enabled, BindingOptions.Visible);
            this.ControlBindings.AddCommandBinding(this._cancel, this.ArchiveBackupViewModel,
                        x => x.CancelCommand, BindingOptions.Enabled, BindingOptions.Visible);
            this.ControlBindings.AddCommandBinding(this._finish, this.ArchiveBackupViewModel,
                        x => x.ExitCommand, BindingOptions.Enabled, BindingOptions.Visible);
        }
    }
}

using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Install.Bootstrapper.SetupWizard.Pages
{
	/// <summary>
	/// First page of a new installation: welcomes the user; Next leads to the licence agreement.
	/// </summary>
	public class InstallWelcomePageView : SetupWizardPageView
	{
		private readonly GarvanexLabel _caption;

		public InstallWelcomePageView()
		{
			_caption = new GarvanexLabel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(20, 20, 20, 0) };
			_caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.Caption;
			_panel.Controls.Add(_caption);
			HeaderCaption = Properties.Resources.SetupWizardViewModel_Caption;
			_caption.Text = Properties.Resources.SetupWizardViewModel_Message_WelcomeToWizard;
			IsPreviousVisible = false;
			IsExitVisible = false;
		}

		protected override void BindViewModel()
		{
			base.BindViewModel();
			ControlBindings.AddCommandBinding(_next, SetupWizardViewModel.NextCommand);
			ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel.CancelCommand);
		}
	}
}

/*
 * Lays out a wizard page that the backup and restore pages share: a header at the top, a footer
 * with four buttons, and a content panel filling the rest. Derived pages put their controls in
 * through AddContent in their constructors. In BindViewModel they call the base first, which binds
 * Back and Exit, and then bind Next and Cancel themselves. IsExitVisible and IsPreviousVisible let
 * a page hide those two buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
	/// <summary>
	/// A page of the backup and restore wizard: header, content panel and a footer with Previous, Next, Cancel and Exit.
	/// The base binds Previous and Exit; each page binds the commands it offers on Next and Cancel.
	/// </summary>
	public class BackupRestorePageView : GarvanexXtraView
	{
		protected GarvanexViewHeaderControl _header;
		protected GarvanexPanel _panel;
		protected GarvanexViewFooterControl _footer;
		protected GarvanexSimpleButton _previous;
		protected GarvanexSimpleButton _next;
		protected GarvanexSimpleButton _cancel;
		protected GarvanexSimpleButton _exit;

		public BackupRestorePageView()
		{
			SuspendLayout();
			_header = new GarvanexViewHeaderControl { Name = "_header", DrawLine = true, IsFormHeader = true };
			_panel = new GarvanexPanel { Name = "_panel", Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
			_footer = new GarvanexViewFooterControl { Name = "_footer", Dock = DockStyle.Bottom, Height = 61 };
			_footer.Panel.BackColor = Color.WhiteSmoke;
			// With right-to-left flow the first control added sits at the right edge, so the
			// buttons read Back, Next, Cancel, Exit from left to right.
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(15, 10, 15, 10), BackColor = Color.Transparent };
			_exit = NewButton("_exit", "Exit");
			_cancel = NewButton("_cancel", "Cancel");
			_next = NewButton("_next", "Next");
			_previous = NewButton("_previous", "Back");
			buttons.Controls.AddRange(new Control[] { _exit, _cancel, _next, _previous });
			_footer.Panel.Controls.Add(buttons);
			// Docking is applied from the last added control to the first, so the header takes the
			// top, the footer the bottom, and the panel, added first, fills what remains.
			Controls.Add(_panel);
			Controls.Add(_footer);
			Controls.Add(_header);
			Size = new Size(602, 529);
			ResumeLayout(false);
		}

		public bool IsExitVisible
		{
			get { return _exit.Visible; }
			set { _exit.Visible = value; }
		}

		public bool IsPreviousVisible
		{
			get { return _previous.Visible; }
			set { _previous.Visible = value; }
		}

		/// <summary>
		/// The cast throws if the page's view model is of another type.
		/// </summary>
		protected BackupRestoreViewModel BackupRestoreViewModel => (BackupRestoreViewModel)ViewModel;

		protected override void BindViewModel()
		{
			base.BindViewModel();

			ControlBindings.AddCommandBinding(_previous, BackupRestoreViewModel.PreviousCommand, Bind.Update);
			ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel.ExitCommand, Bind.Update);
		}

		/// <summary>Puts the page's controls in its content panel from top to bottom; the last may be docked Fill to take the rest.</summary>
		protected void AddContent(params Control[] controls)
		{
			_panel.Padding = new Padding(40, 20, 40, 20);
			// Adds the controls last to first for the same docking rule: controls[0] docks first
			// and ends topmost. For (label, box, label, list) the list is added first and fills
			// the space below the others.
			for (var i = controls.Length - 1; i >= 0; i--)
				_panel.Controls.Add(controls[i]);
		}

		protected static GarvanexLabel NewLabel(string name, string text = null)
		{
			// Labels dock at the top and grow in height to fit their wrapped text.
			return new GarvanexLabel { Name = name, Text = text, Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.Vertical, Padding = new Padding(0, 5, 0, 5) };
		}

		private static GarvanexSimpleButton NewButton(string name, string text)
		{
			// AutoSize with a minimum size keeps each button at least 100 by 30 while letting
			// longer texts such as "Start again" widen it.
			var button = new GarvanexSimpleButton { Name = name, Text = text, MinimumSize = new Size(100, 30), AutoSize = true, Margin = new Padding(5) };
			button.GarvanexControlProperties.ControlStyle = ControlStyleKind.PrimaryButton;
			return button;
		}
	}
}

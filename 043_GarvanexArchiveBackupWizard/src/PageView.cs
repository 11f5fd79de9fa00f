/*
 * A wizard page control that places a header with a help button above a content panel. When a view
 * model is bound, the help button runs its HelpCommand, and the header text follows the current
 * step with a position counter in front. Unbinding removes the bindings and shows the plain stored
 * caption again.
 */
using Garvanex.Controls;

namespace Garvanex.ArchiveBackupWizard
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Windows.Forms;
	using Garvanex.Controls.Controls;
	using Garvanex.Controls.Helpers;
	using Garvanex.ArchiveBackupWizard.Properties;
	using Garvanex.Infrastructure.Bindings.Commands;
	using Garvanex.Views.Wizards;

	public class PageView : global::Garvanex.Controls.Controls.GarvanexXtraView
	{
		private string _caption;

		#region Constructor

		public PageView() : base()
		{
			this.InitializeComponent();
			this.ViewModelType = typeof( WizardViewModelBase );
			this.ViewModelBinding += this.OnViewModelBinding;
			this.ViewModelUnbinding += this.OnViewModelUnbinding;
		}

		#endregion
		#region Public Properties

		public ArchiveBackupViewModel ArchiveBackupViewModel
		{
			get
			{
				// Throws InvalidCastException if the bound view model is not an
				// ArchiveBackupViewModel.
				return (ArchiveBackupViewModel)this.ViewModel;
			}
		}

		[Category( "Appearance" )]
		[Localizable( true )]
		public string HeaderCaption
		{
			get
			{
				return _caption;
			}
			set
			{
				// The caption is kept so that both the indexed header text and the reset on
				// unbinding can reuse it. Until binding, the header shows it unchanged.
				_caption = value;
				( (Control)_header ).Text = _caption;
			}
		}

		#endregion 
		#region Private Methods

		private string GetIndexedCaption( ArchiveBackupViewModel model, string caption )
		{
			if ( model.CurrentStep == null || !model.CurrentStep.IsIndexed )
				return caption.ToUi();

			// Counts the distinct index groups among indexed steps up to and including the current
			// one. For example, with steps in groups g1, g1, g2, an unindexed step, then g3, and
			// the current index at 2, current is 2 and total is 3.
			var current = model.Steps.Take( model.CurrentStepIndex + 1 ).Where( x=>x.IsIndexed ).Select( x=>x.IndexGroup ).Distinct().Count();
			// With no indexed step in that prefix, the plain caption is shown without a counter.
			if ( current == 0 )
				return caption.ToUi();
			var total = model.Steps.Where( x=>x.IsIndexed).Select( x=>x.IndexGroup ).Distinct().Count();
			return String.Format( Resources.WizardPageView_GetIndexedCaption_Format, current, total, caption.ToUi() );
		}

		#endregion
		#region Event Handler Methods

		private void OnViewModelBinding(object sender, EventArgs e)
		{
			this.ControlBindings.AddCommandBinding( _help, this.ArchiveBackupViewModel, x=>x.HelpCommand, BindingOptions.ExecuteOnly, BindingOptions.ReflectionEnabled );

			// The header is refreshed whenever DisplayStep changes. The converter ignores the new
			// value and rebuilds the text from the view model's step state.
			this.ControlBindings.AddOneWayBinding( _header, x=>x.Text, this.ArchiveBackupViewModel, x=>x.DisplayStep, x=>GetIndexedCaption( this.ArchiveBackupViewModel, _caption ) );
			this.ControlBindings.Register( new DxPropertyErrorManager( this ) { DataSource = this.ViewModel } );
		}

		private void OnViewModelUnbinding(object sender, EventArgs e)
		{
			// Removes every binding added on binding, including the registered error manager.
			this.ControlBindings.Clear();
			( (Control)_header ).Text = _caption;
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
		protected Garvanex.Controls.Controls.GarvanexPanel _panel;
		private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _headerCommandFlow;
		private Garvanex.Controls.Controls.GarvanexHeaderIconButton _help;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageView));
			this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
			this._headerCommandFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._help = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
			this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
			this._header.ControlPanel.SuspendLayout();
			this._headerCommandFlow.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
			this.SuspendLayout();
			// 
			// _header
			// 
			resources.ApplyResources(this._header, "_header");
			// 
			// _header.Panel
			// 
			resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
			this._header.ControlPanel.Controls.Add(this._headerCommandFlow);
			this._header.ControlPanel.Name = "Panel";
			this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.MainViewHeader;
			this._header.IsFormHeader = true;
			this._header.Name = "_header";
			this._header.TabStop = false;
			// 
			// _headerCommandFlow
			// 
			resources.ApplyResources(this._headerCommandFlow, "_headerCommandFlow");
			this._headerCommandFlow.Controls.Add(this._help);
			this._headerCommandFlow.Name = "_headerCommandFlow";
			// 
			// _help
			// 
			this._help.Appearance.DisabledImage = (System.Drawing.Image)(resources.GetObject("_help.Appearance.DisabledImage"));
			this._help.Appearance.HoverImage = (System.Drawing.Image)(resources.GetObject("_help.Appearance.HoverImage"));
			this._help.Appearance.Image = (System.Drawing.Image)(resources.GetObject("_help.Appearance.Image"));
			this._help.Appearance.PressedImage = (System.Drawing.Image)(resources.GetObject("_help.Appearance.PressedImage"));
			this._help.DialogResult = System.Windows.Forms.DialogResult.None;
			this._help.Image = (System.Drawing.Image)(resources.GetObject("_help.Image"));
			this._help.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this._help.Inflate = 0;
			this._help.IsRounded = false;
			resources.ApplyResources(this._help, "_help");
			this._help.Name = "_help";
			// 
			// _panel
			// 
			resources.ApplyResources(this._panel, "_panel");
			this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._panel.ContentImage = (System.Drawing.Image)(resources.GetObject("_panel.ContentImage"));
			this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this._panel.ContentImageOffset = new System.Drawing.Point(20, 20);
			this._panel.Name = "_panel";
			// 
			// PageView
			// 
			this.Controls.Add(this._panel);
			this.Controls.Add(this._header);
			resources.ApplyResources(this, "$this");
			this.Name = "PageView";
			this._header.ControlPanel.ResumeLayout(false);
			this._header.ControlPanel.PerformLayout();
			this._headerCommandFlow.ResumeLayout(false);
			this._headerCommandFlow.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

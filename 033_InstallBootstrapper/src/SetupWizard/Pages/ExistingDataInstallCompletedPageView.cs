/*
 * A closing wizard page that shows four step items, all marked done, under a caption, a
 * description and a language label. The designer code hides the cancel, next and previous buttons,
 * so exit is the only action the page binds. Exit is wired to the view model's exit command once
 * the base binding has run. When the page loads, it sizes the step list's scroll area to fit the
 * table of steps.
 */
using System.Drawing;
using Garvanex.Controls.UserControls;

namespace Install.Bootstrapper.SetupWizard.Pages;

public class ExistingDataInstallCompletedPageView : SetupWizardPageView
{
    #region Components

    /// <summary>
    /// Creates a new instance of <see cref="ExistingDataInstallCompletedPageView"/>.
    /// </summary>
    public ExistingDataInstallCompletedPageView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #endregion

    #region Methods

    private void WelcomePageView_Load(object sender, System.EventArgs e)
    {
        // Makes the scroll host exactly as tall as the minimum height of the step table, so the
        // viewport matches the space the four rows need.
        _steps.Height = _stepsTable.MinimumSize.Height;
    }

    protected override void BindViewModel()
    {
        base.BindViewModel();
        // _exit is declared in the base page, and binding it here makes a click run ExitCommand.
        ControlBindings.AddCommandBinding(_exit, SetupWizardViewModel.ExitCommand);
    }

    protected override void UnbindViewModel()
    {
        base.UnbindViewModel();
    }

    protected override void Dispose( bool disposing )
    {
        // The designer container is disposed only on the explicit path (disposing true); on the
        // finalizer path only the base cleanup runs.
        if ( disposing && (components != null) )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    #endregion

    #region Windows Form Designer generated code

    private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
    private Garvanex.Controls.Controls.GarvanexLabel _caption;
    private Garvanex.Controls.Controls.GarvanexLabel _description;
    private Garvanex.Controls.Controls.GarvanexLabel _installLanguageLabel;
    private Garvanex.Controls.Controls.GarvanexScrollableControl _steps;
    private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _stepsTable;
    private GarvanexWizardItem _step4;
    private GarvanexWizardItem _step3;
    private GarvanexWizardItem _step1;
    private GarvanexWizardItem _step2;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(ExistingDataInstallCompletedPageView));
        _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
        _steps = new Garvanex.Controls.Controls.GarvanexScrollableControl();
        _stepsTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
        _step2 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
        _step4 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
        _step3 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
        _step1 = new Garvanex.Controls.UserControls.GarvanexWizardItem();
        _caption = new Garvanex.Controls.Controls.GarvanexLabel();
        _description = new Garvanex.Controls.Controls.GarvanexLabel();
        _installLanguageLabel = new Garvanex.Controls.Controls.GarvanexLabel();
        _footer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
        _panel.SuspendLayout();
        _table.SuspendLayout();
        _steps.SuspendLayout();
        _stepsTable.SuspendLayout();
        SuspendLayout();
        // 
        // _header
        // 
        resources.ApplyResources(_header, "_header");
        // 
        // _footer
        // 
        resources.ApplyResources(_footer, "_footer");
        // 
        // _footer.Panel
        // 
        resources.ApplyResources(_footer.Panel, "_footer.Panel");
        // 
        // _panel
        // 
        _panel.Controls.Add(_table);
        resources.ApplyResources(_panel, "_panel");
        // 
        // _table
        // 
        resources.ApplyResources(_table, "_table");
        _table.BackColor = Color.Transparent;
        _table.Controls.Add(_steps, 1, 3);
        _table.Controls.Add(_caption, 1, 1);
        _table.Controls.Add(_description, 1, 2);
        _table.Controls.Add(_installLanguageLabel, 1, 4);
        _table.Name = "_table";
        // 
        // _steps
        // 
        _table.SetColumnSpan(_steps, 2);
        _steps.Panel.Controls.Add(_stepsTable);
        resources.ApplyResources(_steps, "_steps");
        _steps.Name = "_steps";
        _steps.TabStop = false;
        // 
        // _stepsTable
        // 
        resources.ApplyResources(_stepsTable, "_stepsTable");
        _stepsTable.Controls.Add(_step2, 0, 1);
        _stepsTable.Controls.Add(_step4, 0, 3);
        _stepsTable.Controls.Add(_step3, 0, 2);
        _stepsTable.Controls.Add(_step1, 0, 0);
        _stepsTable.Name = "_stepsTable";
        // 
        // _step2
        // 
        _step2.Appearance.BackColor = (System.Drawing.Color)(resources.GetObject("_step2.Appearance.BackColor"));
        _step2.Appearance.Options.UseBackColor = true;
        resources.ApplyResources(_step2, "_step2");
        _step2.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
        _step2.Image = global::Garvanex.Images.icon_32_backup;
        _step2.IsDone = true;
        _step2.Name = "_step2";
        _step2.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
        // 
        // _step4
        // 
        _step4.Appearance.BackColor = (System.Drawing.Color)(resources.GetObject("_step4.Appearance.BackColor"));
        _step4.Appearance.Options.UseBackColor = true;
        resources.ApplyResources(_step4, "_step4");
        _step4.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
        _step4.Image = global::Garvanex.Images.icon_32_permissions;
        _step4.IsDone = true;
        _step4.Name = "_step4";
        _step4.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
        // 
        // _step3
        // 
        _step3.Appearance.BackColor = (System.Drawing.Color)(resources.GetObject("_step3.Appearance.BackColor"));
        _step3.Appearance.Options.UseBackColor = true;
        resources.ApplyResources(_step3, "_step3");
        _step3.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
        _step3.Image = global::Garvanex.Images.icon_32_directory;
        _step3.IsDone = true;
        _step3.Name = "_step3";
        _step3.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
        // 
        // _step1
        // 
        _step1.Appearance.BackColor = (System.Drawing.Color)(resources.GetObject("_step1.Appearance.BackColor"));
        _step1.Appearance.Options.UseBackColor = true;
        resources.ApplyResources(_step1, "_step1");
        _step1.DoneBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(207)))), ((int)(((byte)(154)))));
        _step1.Image = global::Garvanex.Images.icon_32_licence_agreement;
        _step1.IsDone = true;
        _step1.Name = "_step1";
        _step1.UndoneBackColor = System.Drawing.Color.WhiteSmoke;
        // 
        // _caption
        // 
        _table.SetColumnSpan(_caption, 2);
        _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelLarge;
        _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading;
        resources.ApplyResources(_caption, "_caption");
        _caption.Name = "_caption";
        // 
        // _description
        // 
        resources.ApplyResources(_description, "_description");
        _table.SetColumnSpan(_description, 2);
        _description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelSmall;
        _description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CheckEdit;
        _description.Name = "_description";
        // 
        // _installLanguageLabel
        // 
        _table.SetColumnSpan(_installLanguageLabel, 2);
        _installLanguageLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelSmall;
        _installLanguageLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CheckEdit;
        resources.ApplyResources(_installLanguageLabel, "_installLanguageLabel");
        _installLanguageLabel.Name = "_installLanguageLabel";
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        IsCancelVisible = false;
        IsNextVisible = false;
        IsPreviousVisible = false;
        Name = "ExistingDataInstallCompletedPageView";
        Load += WelcomePageView_Load;
        _footer.ResumeLayout(false);
        _footer.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
        _panel.ResumeLayout(false);
        _panel.PerformLayout();
        _table.ResumeLayout(false);
        _table.PerformLayout();
        _steps.ResumeLayout(false);
        _steps.PerformLayout();
        _stepsTable.ResumeLayout(false);
        _stepsTable.PerformLayout();
        ResumeLayout(false);
        PerformLayout();

    }
    #endregion

}

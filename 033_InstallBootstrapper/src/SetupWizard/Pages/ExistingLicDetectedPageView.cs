/*
 * A wizard page for an existing license: it shows the license details read-only and lets the user
 * choose between using and ignoring that license. The two check boxes are joined in a
 * CheckEditGroup<bool?> that maps _use to false and _ignore to true. The group's Value is bound
 * both ways to IgnoreExistingLicense. The view model also controls which choices are enabled, the
 * right/wrong content image, the caption, the license text and the previous, next and cancel
 * commands, while the exit button is hidden.
 */
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using DevExpress.XtraEditors;

namespace Install.Bootstrapper.SetupWizard.Pages;

public class ExistingLicDetectedPageView : SetupWizardPageView
{
    #region Components

    /// <summary>
    /// Creates a new instance of <see cref="ExistingLicDetectedPageView"/>.
    /// </summary>
    public ExistingLicDetectedPageView()
    {
        InitializeComponent();
        // The group can only be built after InitializeComponent has created _use and _ignore, and
        // it must be set here because the field is readonly.
        _radioEditGroup = new CheckEditGroup<bool?>();
        // Checking _use gives the group the value false, meaning the existing license is not
        // ignored; checking _ignore gives true.
        _radioEditGroup.Add(_use.CheckEdit, false);
        _radioEditGroup.Add(_ignore.CheckEdit, true);
    }

    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components;

    #endregion

    #region Methods

    protected override void BindViewModel()
    {
        base.BindViewModel();
        // Both directions update on property change, so a click sets IgnoreExistingLicense at
        // once, and a change in the view model checks the matching box.
        ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value,
            SetupWizardViewModel, x => x.IgnoreExistingLicense, null, null,
            controlUpdateMode: ControlUpdateMode.OnPropertyChanged,
            viewModelUpdateMode: ControlUpdateMode.OnPropertyChanged);
        // If a license is detected but not usable, _use is disabled while _ignore stays enabled,
        // so ignoring is the only choice left.
        ControlBindings.AddOneWayBinding(_use, x => x.Enabled, SetupWizardViewModel, x => x.IsLicenseUsable);
        ControlBindings.AddOneWayBinding(_ignore, x => x.Enabled, SetupWizardViewModel, x => x.IsLicenseDetected);
        // Converts the boolean to an image kind, for example usable true gives
        // ContentImageType.Right and false gives ContentImageType.Wrong.
        ControlBindings.AddOneWayBinding(this, x => x.ContentImageType, SetupWizardViewModel, x => x.IsLicenseUsable,
            usable =>
                (usable
                    ? ContentImageType.Right
                    : ContentImageType.Wrong));
        ControlBindings.AddOneWayBinding(_caption, x => x.Text, SetupWizardViewModel, x => x.StepCaption);
        // The memo is read-only with HTML drawing enabled and five lines, so this text is
        // display-only.
        ControlBindings.AddOneWayBinding(_license, x => x.EditValue, SetupWizardViewModel,
            x => x.ExistingLicenseInformation);
        ControlBindings.AddCommandBinding(_previous, SetupWizardViewModel.PreviousCommand);
        ControlBindings.AddCommandBinding(_next, SetupWizardViewModel.NextCommand);
        ControlBindings.AddCommandBinding(_cancel, SetupWizardViewModel.CancelCommand);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// Joins the two check boxes into one nullable boolean selection that BindViewModel ties to the
    /// view model.
    /// </summary>
    private readonly CheckEditGroup<bool?> _radioEditGroup;

    #region Windows Form Designer generated code

    private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
    private Garvanex.Controls.Controls.GarvanexLabel _caption;

    private Garvanex.Controls.Controls.GarvanexMemoEdit _license;

    private Garvanex.Controls.UserControls.GarvanexCheckBox _use;

    private Garvanex.Controls.UserControls.GarvanexCheckBox _ignore;

    private Garvanex.Controls.Controls.GarvanexLabel _selectAnAction;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(ExistingLicDetectedPageView));
        _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
        _selectAnAction = new Garvanex.Controls.Controls.GarvanexLabel();
        _use = new Garvanex.Controls.UserControls.GarvanexCheckBox();
        _ignore = new Garvanex.Controls.UserControls.GarvanexCheckBox();
        _license = new Garvanex.Controls.Controls.GarvanexMemoEdit();
        _caption = new Garvanex.Controls.Controls.GarvanexLabel();
        _footer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
        _panel.SuspendLayout();
        _table.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(_use.CheckEditProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(_ignore.CheckEditProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(_license.Properties)).BeginInit();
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
        _table.Controls.Add(_selectAnAction, 1, 3);
        _table.Controls.Add(_use, 1, 4);
        _table.Controls.Add(_ignore, 1, 5);
        _table.Controls.Add(_license, 1, 2);
        _table.Controls.Add(_caption, 1, 1);
        _table.LineColor = Color.Empty;
        _table.LineWidth = 0F;
        _table.Name = "_table";
        // 
        // _selectAnAction
        // 
        resources.ApplyResources(_selectAnAction, "_selectAnAction");
        _table.SetColumnSpan(_selectAnAction, 2);
        _selectAnAction.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelSmall;
        _selectAnAction.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.CheckEdit;
        _selectAnAction.Name = "_selectAnAction";
        // 
        // _use
        // 
        resources.ApplyResources(_use, "_use");
        _use.Checked = false;
        _use.CheckEditProperties.Caption = resources.GetString("_use.CheckEditProperties.Caption");
        _use.CheckEditProperties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
        _use.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
        _table.SetColumnSpan(_use, 2);
        _use.IsDescriptionVisible = true;
        _use.Name = "_use";
        // 
        // _ignore
        // 
        resources.ApplyResources(_ignore, "_ignore");
        _ignore.Checked = false;
        _ignore.CheckEditProperties.Caption = resources.GetString("_ignore.CheckEditProperties.Caption");
        _ignore.CheckEditProperties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
        _ignore.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
        _table.SetColumnSpan(_ignore, 2);
        _ignore.IsDescriptionVisible = true;
        _ignore.Name = "_ignore";
        // 
        // _license
        // 
        _license.AutoScrollBars = true;
        _table.SetColumnSpan(_license, 2);
        _license.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelSmall;
        _license.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.RepositoryMemoEdit;
        resources.ApplyResources(_license, "_license");
        _license.Name = "_license";
        _license.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
        _license.Properties.LinesCount = 5;
        _license.Properties.ReadOnly = true;
        _license.Properties.ScrollBars = ScrollBars.None;
        // 
        // _caption
        // 
        _table.SetColumnSpan(_caption, 2);
        _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelLarge;
        _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading;
        resources.ApplyResources(_caption, "_caption");
        _caption.Name = "_caption";
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        IsExitVisible = false;
        Name = "ExistingLicDetectedPageView";
        _footer.ResumeLayout(false);
        _footer.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
        _panel.ResumeLayout(false);
        _panel.PerformLayout();
        _table.ResumeLayout(false);
        _table.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(_use.CheckEditProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(_ignore.CheckEditProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(_license.Properties)).EndInit();
        ResumeLayout(false);
        PerformLayout();

    }

    #endregion

}

/*
 * Declares the names the product's look is built from: the role a control plays
 * (ControlStyleKind), a content panel's background picture (ContentImageType) and the named styles
 * of the style controllers (Style). GarvanexControlProperties carries one role and one style for a
 * control. Its ExpandableObjectConverter lets a property grid show that pair as an expandable
 * node. None of the enums gives explicit values, so each member's number is its position in the
 * list.
 */
using System.ComponentModel;

namespace Garvanex.Controls.Helpers
{
    /// <summary>The role a control plays in the product's visual style.</summary>
    public enum ControlStyleKind
    {
        /// <summary>
        /// DefaultControl is first and so has the value 0, which is what ControlStyle holds on a
        /// new GarvanexControlProperties until it is set.
        /// </summary>
        DefaultControl,
        Action, AlternateProgressBar, BackPanel, BasePanel, Basic, Bold, BoldHeader, BoldNormalLabel, BrowseButton,
        Button, ButtonAction, Caption, CaptionLabel, ClearColoring, CollaborationDropdown, CommandButton, ControlElement,
        DefaultLabel, DefinitionContent, DefinitionTitle, DialogFooterPanel, DialogTable, FooterButton,
        FooterCompleteButton, GroupControl, GroupPanel, HowToButton, Italic, KCLMStyle, Label, LabelLarge, LabelSmall,
        LabelStatus, LabelTitle, LabelTransparent, LargeSecondary, LineSolidControl, ListCaption, ListControlButton,
        /// <summary>
        /// Inserting a member anywhere but at the end shifts the number of every member after it,
        /// so a role kept as a number would then read back as a different one.
        /// </summary>
        LookupEditTransparent, Normal, NormalHighlighted, BasePanel_Footer, Button_RedSimple, DialogTable_BaseComment, SimpleButton2, PanelTransparent, Primary, PrimaryButton, Secondary,
        SelectedLowLight, SimpleButton, Statusbar, StronglyEmphasized, TextLabel, TextTransparent, Title,
        TitleCaptionLarge, Transparent, TransparentControl, TransparentPanel, View, Wizard, XtraFormUserControl,
        /// <summary>
        /// title is a separate member from Title, since enum names are case-sensitive.
        /// </summary>
        subtitle, subtitle_label, title, title_label
    }

    /// <summary>The background picture of a content panel.</summary>
    public enum ContentImageType
    {
        /// <summary>
        /// None is 0, so an unset ContentImageType means no background picture.
        /// </summary>
        None,
        Setup,
        Alert,
        Check,
        Wrong,
        Right
    }

    /// <summary>The style settings every Garvanex control carries.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GarvanexControlProperties
    {
        /// <summary>
        /// Starts as DefaultControl (0) on a new instance.
        /// </summary>
        public ControlStyleKind ControlStyle { get; set; }

        /// <summary>
        /// Starts as Style.NotSet (0) on a new instance.
        /// </summary>
        public StyleControllers.Style UiStyleConrtollerStyle { get; set; }
    }
}

namespace Garvanex.Controls.Helpers.StyleControllers
{
    /// <summary>The named styles of the product's style controllers.</summary>
    public enum Style
    {
        /// <summary>
        /// NotSet is 0, the value of any Style field or property that was never assigned.
        /// </summary>
        NotSet,
        BasicButton, BoldButtonsAndImages, BoldHeaderController, BoldTitle, Button, ButtonMedium, Caption, CaptionFont,
        CheckEdit, Default, DefaultController, DefaultLabelController, DefaultSystemButton, Description, Dialog,
        DialogButton, DialogHeader, Disabled, Editor, FooterCompleteButtonController, Heading, HowToButton, Input,
        Invalid, Label, LabelMedium, LabelMediumBold, LabelSmall, LabelStyle, LabelStyle2, LabelStyle4, LargeCaption, LargeLookupsRight,
        LookupEdit, LookupMedium, ManagerConfirmCancel, MemoStyle, Message, ModalDialogCaption, ModalDialogContent,
        Normal, Paginator, PanelFont, RepositoryMemoEdit, Secondary, SecondaryButtonWithIcon, SecondaryLabel,
        SelectedHighLight, SimpleButtonStyle, SimpleButtonStyle2, White_Black, White_Black_10, White_Black_30, White_Black_50, Button_Red, StaticText, TextEditStyle, TextMedium, Title, White, WizardIntro, wizard, wizard_caption, wizard_description, wizard_label_control
    }
}

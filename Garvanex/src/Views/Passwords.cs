/*
 * View models and views for the dialogs that set or ask for a password. Each view model registers
 * its DialogField inputs as sub-models, so their rules count in IsValid and their changes run the
 * dialog's Update, which re-reads OkCommand's enabled state. When a view model is bound, a view
 * rebuilds its table through Reset and AddInput, binding each text box to a field's Value so the
 * error manager can show that field's rule errors; Cancel closes through the view model with
 * failure.
 */
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Views.Passwords
{
    /// <summary>
    /// Setting a password: the existing password (where it applies), the new one twice, a hint and a description.
    /// OK closes with success only while every rule holds and both entries match.
    /// </summary>
    public class SetPasswordDialogViewModel : DialogViewModel
    {
        public SetPasswordDialogViewModel()
        {
            // The fields are created by their initializers before this body runs, so each lambda
            // returns a field and its StateChanged is hooked here.
            RegisterSubModel(() => ExistingPass);
            RegisterSubModel(() => Pass1);
            RegisterSubModel(() => Pass2);
            RegisterSubModel(() => Hint);
            // The mismatch error is named Value on Pass2, so it shows beside the repeat box; the
            // strings are compared by ordinal value, so two empty or two null entries match but
            // "abc" and "Abc" do not.
            Pass2.AddValidationRule(() => Pass2.Value, () => this, x => x.Pass1.ValueT == x.Pass2.ValueT, x => Properties.Resources.SetPasswordDialog_Mismatch);
            // A MaxLength of zero or less means no limit and a null hint counts as empty; with
            // MaxLength 50 a 51-character hint breaks the rule, which covers hints set in code
            // since the box itself stops typing at the limit.
            Hint.AddValidationRule(() => Hint.Value, () => Hint, x => x.MaxLength <= 0 || (x.ValueT ?? string.Empty).Length <= x.MaxLength, x => Properties.Resources.SetPasswordDialog_HintTooLong);
            // OK stays disabled while any Error rule of the fields is broken, and Execute checks
            // IsValid again before closing with success.
            RegisterCommand(OkCommand = new HardCommand(() => Close(true), () => IsValid));
            Description.IsApplicable = true;
        }

        public string Heading { get; set; }

        public DialogField<string> Description { get; } = new DialogField<string>();

        /// <summary>
        /// AddInput leaves out a field whose IsApplicable is false, so setting it false drops the
        /// existing-password row.
        /// </summary>
        public DialogField<string> ExistingPass { get; } = new DialogField<string>();

        public DialogField<string> Pass1 { get; } = new DialogField<string>();

        public DialogField<string> Pass2 { get; } = new DialogField<string>();

        public DialogField<string> Hint { get; } = new DialogField<string>();

        public ICommand OkCommand { get; private set; }
    }

    /// <summary>Entering a password, with a heading, a description and the hint kept with it.</summary>
    public class EnterPasswordDialogViewModel : DialogViewModel
    {
        private string _hint;

        public EnterPasswordDialogViewModel()
        {
            RegisterSubModel(() => Pass);
            RegisterCommand(OkCommand = new HardCommand(() => Close(true), () => IsValid));
        }

        public string Heading { get; set; }

        public string Description { get; set; }

        public string Hint
        {
            get { return _hint; }
            // SetProperty raises PropertyChanged for Hint, which the one-way binding in
            // EnterPasswordView follows.
            set { SetProperty(ref _hint, value); }
        }

        public DialogField<string> Pass { get; } = new DialogField<string>();

        public ICommand OkCommand { get; private set; }
    }

    /// <summary>Base of the password dialogs: a heading, rows of labelled inputs and OK and Cancel.</summary>
    public abstract class PasswordView : GarvanexXtraView, IDialogView
    {
        // As high as its rows: Mono gives a filling table's spare height to the last row, which parted its label from its box.
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Padding = new Padding(15), AutoSize = true };
        /// <summary>
        /// OK has no DialogResult, so only its command closes the dialog; Cancel carries
        /// DialogResult.Cancel and also calls Close(false) on the view model.
        /// </summary>
        private readonly Button _ok = new Button { Text = "OK", MinimumSize = new Size(90, 28), AutoSize = true };
        private readonly Button _cancel = new Button { Text = "Cancel", MinimumSize = new Size(90, 28), AutoSize = true, DialogResult = DialogResult.Cancel };

        protected PasswordView()
        {
            // Right to left, the first control added, Cancel, sits at the far right with OK to its
            // left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(10) };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_ok);
            Controls.Add(_table);
            Controls.Add(buttons);
            // ViewDialog takes this as its client size.
            Size = new Size(460, 300);
            _cancel.Click += (s, e) => (ViewModel as DialogViewModel)?.Close(false);
        }

        public IDialogViewModel DialogViewModel => ViewModel as IDialogViewModel;

        public IButtonControl AcceptButton => _ok;

        public IButtonControl CancelButton => _cancel;

        protected void Reset(string heading, string description, ICommand ok)
        {
            // Each binding starts from an empty table, so rows from an earlier view model are not
            // kept.
            _table.Controls.Clear();
            AddText(heading, true);
            AddText(description, false);
            ControlBindings.AddCommandBinding(_ok, ok);
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }

        protected Label AddText(string text, bool bold)
        {
            // Null adds no row and returns null; an empty string still adds a label, which
            // EnterPasswordView fills later.
            if (text == null)
                return null;
            // A maximum height of zero leaves the height free, so long text wraps at 400 pixels
            // and grows downward.
            var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(3, 3, 3, 10) };
            if (bold)
                label.Font = new Font(label.Font, FontStyle.Bold);
            _table.Controls.Add(label);
            _table.SetColumnSpan(label, 2);
            return label;
        }

        protected void AddInput(string caption, DialogField<string> field, bool password)
        {
            if (!field.IsApplicable)
                return;
            var box = new TextBox { UseSystemPasswordChar = password, Width = 250 };
            // A MaxLength of zero or less leaves the box's own limit.
            if (field.MaxLength > 0)
                box.MaxLength = field.MaxLength;
            AddText(field.Description, false);
            _table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            _table.Controls.Add(box);
            // Bound to Value, the property the field's rules name, so their errors show beside the box.
            ControlBindings.AddBinding(box, x => x.Text, field, x => x.Value, dataSourceUpdateMode: DataSourceUpdateMode.OnPropertyChanged);
        }
    }

    public class SetPasswordView : PasswordView
    {
        public SetPasswordView()
        {
            ViewModelBinding += (s, e) =>
            {
                var viewModel = (SetPasswordDialogViewModel)ViewModel;
                // A description that does not apply is passed as null, which adds no row.
                Reset(viewModel.Heading, viewModel.Description.IsApplicable ? viewModel.Description.ValueT : null, viewModel.OkCommand);
                AddInput(Properties.Resources.SetPasswordDialog_ExistingPassword, viewModel.ExistingPass, true);
                AddInput(Properties.Resources.SetPasswordDialog_Password, viewModel.Pass1, true);
                AddInput(Properties.Resources.SetPasswordDialog_Repeat, viewModel.Pass2, true);
                AddInput(Properties.Resources.SetPasswordDialog_Hint, viewModel.Hint, false);
            };
        }
    }

    public class EnterPasswordView : PasswordView
    {
        public EnterPasswordView()
        {
            ViewModelBinding += (s, e) =>
            {
                var viewModel = (EnterPasswordDialogViewModel)ViewModel;
                Reset(viewModel.Heading, viewModel.Description, viewModel.OkCommand);
                AddInput(Properties.Resources.SetPasswordDialog_Password, viewModel.Pass, true);
                // The hint may come after the view is bound (the resumed task's hint).
                ControlBindings.AddOneWayBinding(AddText(string.Empty, false), x => x.Text, viewModel, x => x.Hint,
                    x => x == null ? string.Empty : string.Format(Properties.Resources.EnterPasswordDialog_Hint_Format, x));
            };
        }
    }
}

/*
 * Shows the product's dialogs and message boxes. The showing methods all go through Show or
 * ShowDialog, which first raise DialogShowing so a handler can change the owner. ShowDialog also
 * installs UiSynchronizationContext, so awaits started during the modal loop come back to the UI
 * thread. ShowMessageBox and its shortcuts build a GarvanexMessageBoxViewModel, which
 * GarvanexMessageBoxForm wraps in a GarvanexMessageBoxView. The view lays out the icon, texts and
 * buttons, and a button's DialogResult closes the form and becomes the returned result; a
 * cancellation token can also close an open box with Cancel through CloseFromToken.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Properties;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>The answer of a message box.</summary>
    public class MessageBoxResult
    {
        /// <summary>
        /// Wraps the result so callers can keep the object or, through the implicit conversion
        /// below, use it as a DialogResult, as ShowQuestion, ShowWarning and ShowError do.
        /// </summary>
        public MessageBoxResult(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        public DialogResult DialogResult { get; private set; }

        public static implicit operator DialogResult(MessageBoxResult result)
        {
            return result.DialogResult;
        }
    }

    /// <summary>
    /// The UI thread's context for awaits. Mono runs a posted callback under the context of the thread that posted it
    /// (a pool thread's), so later awaits in the callback would not come back; this context puts itself back first.
    /// </summary>
    public sealed class UiSynchronizationContext : SynchronizationContext
    {
        /// <summary>
        /// Always a WindowsFormsSynchronizationContext, as Wrap ensures; it does the actual
        /// marshaling.
        /// </summary>
        private readonly SynchronizationContext _inner;

        private UiSynchronizationContext(SynchronizationContext inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// Returns an existing wrapper unchanged, so nested dialogs never stack wrappers. Any other
        /// context, null included, is replaced by a new WindowsFormsSynchronizationContext created
        /// on the calling thread, so this is meant to be called on the UI thread.
        /// </summary>
        public static SynchronizationContext Wrap(SynchronizationContext context)
        {
            if (context is UiSynchronizationContext)
                return context;
            return new UiSynchronizationContext(context as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext());
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // Post and Send both route the callback through Run, so the wrapper is Current while
            // it runs.
            _inner.Post(x => Run(d, x), state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _inner.Send(x => Run(d, x), state);
        }

        public override SynchronizationContext CreateCopy()
        {
            // Returns the same instance, so code that copies the context keeps posting through the
            // wrapper.
            return this;
        }

        private void Run(SendOrPostCallback d, object state)
        {
            // The context found on the thread is put back afterwards, even when the callback
            // throws.
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                d(state);
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }

    /// <summary>
    /// Creates and shows the product's dialogs: views hosted in a ViewDialog, message boxes, confirmations and the
    /// exception dialog. DialogShowing is raised before any of them is shown.
    /// </summary>
    public static class DialogUtils
    {
        /// <summary>
        /// Static, so a handler stays subscribed for the life of the application; it is raised with
        /// a null sender.
        /// </summary>
        public static event EventHandler<DialogShowingEventArgs> DialogShowing;

        public class DialogShowingEventArgs : EventArgs
        {
            public DialogShowingEventArgs(Form form, IWin32Window owner)
            {
                Form = form;
                Owner = owner;
            }

            public Form Form { get; private set; }
            /// <summary>The owner the dialog is shown with; a handler may set it.</summary>
            public IWin32Window Owner { get; set; }
        }

        public static ViewDialog CreateDialog(IDialogView view, DialogOptions options = null)
        {
            // The view must be a Control or this cast throws. Without options only ShowInTaskbar
            // is changed, to false; with options, the taskbar, start position and window state
            // settings are copied.
            var dialog = new ViewDialog { Control = (Control)view };
            if (options != null)
            {
                dialog.ShowInTaskbar = options.ShowInTaskbar;
                dialog.StartPosition = options.StartPosition;
                dialog.WindowState = options.WindowState;
            }
            else
            {
                dialog.ShowInTaskbar = false;
            }
            return dialog;
        }

        public static void Show(Form dialog, FormWindowState windowState = FormWindowState.Normal, IWin32Window owner = null)
        {
            // A DialogShowing handler may replace the owner, so the returned value is the one
            // used.
            owner = OnDialogShowing(dialog, owner);
            dialog.WindowState = windowState;
            dialog.Show(owner);
        }

        public static DialogResult ShowDialog(Form dialog, FormWindowState windowState = FormWindowState.Normal, IWin32Window owner = null)
        {
            owner = OnDialogShowing(dialog, owner);
            dialog.WindowState = windowState;
            // Awaits in and after the dialog must come back to this thread with this context (see UiSynchronizationContext).
            var context = UiSynchronizationContext.Wrap(SynchronizationContext.Current);
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                // Blocks in a nested message loop until the form closes, and returns its
                // DialogResult.
                return dialog.ShowDialog(owner);
            }
            finally
            {
                // Sets the same wrapper again rather than the context found on entry, so the
                // caller continues under the wrapper even if code run during the dialog replaced
                // Current.
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>Shows the view in a modal dialog and returns how it closed.</summary>
        public static ClosedEventArgs ShowDialogView(IDialogView view, IWin32Window owner = null, DialogOptions options = null)
        {
            // The dialog is disposed when this returns, so Result is read before that. The
            // dialog's own WindowState, from options or ViewDialog's default, is passed on.
            using (var dialog = CreateDialog(view, options))
            {
                ShowDialog(dialog, dialog.WindowState, owner);
                return dialog.Result;
            }
        }

        /// <summary>
        /// Shows a message box: caption, a heading, an optional text, the buttons (customOptions renames them) and
        /// the icon. Cancelling the token closes an open box with Cancel.
        /// </summary>
        public static MessageBoxResult ShowMessageBox(string caption, string heading, string text,
            MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None,
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, IWin32Window owner = null,
            GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.Default,
            Dictionary<DialogResult, string> customOptions = null, bool topMost = false, string details = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var viewModel = new GarvanexMessageBoxViewModel
            {
                Caption = caption,
                Heading = heading,
                Text = text,
                Details = details,
                Buttons = buttons,
                Icon = icon,
                DefaultButton = defaultButton,
                Mode = mode,
                CustomOptions = customOptions
            };
            // An already-cancelled token returns Cancel without creating the form.
            if (cancellationToken.IsCancellationRequested)
                return new MessageBoxResult(DialogResult.Cancel);
            using (var form = new GarvanexMessageBoxForm(viewModel))
            {
                // Modal mode always makes the box topmost, whatever topMost says.
                form.TopMost = topMost || mode == GarvanexMessageBoxViewModel.MessageBoxMode.Modal;
                // The token's callback may run on another thread, so it goes through
                // CloseFromToken. Disposing the registration after the box closes keeps a later
                // cancellation from reaching the disposed form.
                using (cancellationToken.Register(() => form.CloseFromToken()))
                    return new MessageBoxResult(ShowDialog(form, FormWindowState.Normal, owner));
            }
        }

        public static MessageBoxResult ShowConfirmation(string heading, string text, string caption = null, MessageBoxIcon icon = MessageBoxIcon.Question,
            IWin32Window owner = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Yes/No with Yes as the default button; the caption falls back to the confirmation
            // resource.
            return ShowMessageBox(caption ?? Resources.Dialog_Caption_Confirmation, heading, text, MessageBoxButtons.YesNo, icon,
                MessageBoxDefaultButton.Button1, owner, cancellationToken: cancellationToken);
        }

        public static DialogResult ShowQuestion(string heading, string text, string caption = null, bool showCancel = false,
            IWin32Window owner = null, Dictionary<DialogResult, string> customOptions = null)
        {
            // showCancel adds a Cancel button, which then takes the Esc key from No under the
            // view's cancel rule.
            return ShowMessageBox(caption ?? Resources.Dialog_Caption_Question, heading, text,
                showCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1, owner, customOptions: customOptions);
        }

        public static DialogResult ShowWarning(string heading, string text = null, string caption = null, IWin32Window owner = null)
        {
            // OK only, with the warning icon; a null text shows the heading alone.
            return ShowMessageBox(caption ?? Resources.Dialog_Caption_Warning, heading, text, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1, owner);
        }

        public static DialogResult ShowError(string heading, string text = null, string caption = null, IWin32Window owner = null)
        {
            // OK only, with the error icon; a null text shows the heading alone.
            return ShowMessageBox(caption ?? Resources.Dialog_Caption_Error, heading, text, MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, owner);
        }

        /// <summary>Shows the exception's message with its details; Abort tells the caller to quit, Ignore to go on.</summary>
        public static DialogResult ShowExceptionDialog(Exception exception, IWin32Window owner = null)
        {
            // Button3 makes Ignore the default, so Enter continues. The visible text is only the
            // message, while Details carries exception.ToString(), with the type and stack trace.
            return ShowMessageBox(Resources.Dialog_Caption_Error, Resources.DialogUtils_Exception_Heading, exception.Message,
                MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3, owner,
                details: exception.ToString());
        }

        /// <summary>
        /// Handlers run in subscription order, and each sees the owner left by the one before, so
        /// the last value wins.
        /// </summary>
        private static IWin32Window OnDialogShowing(Form form, IWin32Window owner)
        {
            var e = new DialogShowingEventArgs(form, owner);
            DialogShowing?.Invoke(null, e);
            return e.Owner;
        }
    }
}

namespace Garvanex.Controls
{
    /// <summary>What a message box shows and which buttons it offers.</summary>
    public class GarvanexMessageBoxViewModel
    {
        /// <summary>
        /// Modal makes ShowMessageBox set TopMost.
        /// </summary>
        public enum MessageBoxMode
        {
            Default,
            Modal
        }

        public string Caption { get; set; }
        public string Heading { get; set; }
        public string Text { get; set; }
        public string Details { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
        public MessageBoxMode Mode { get; set; }
        public Dictionary<DialogResult, string> CustomOptions { get; set; }

        public GarvanexMessageBoxViewModel()
        {
        }

        /// <summary>
        /// Leaves Caption, Heading and Mode at their defaults: null, null and Default.
        /// </summary>
        public GarvanexMessageBoxViewModel(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
            Dictionary<DialogResult, string> customOptions, string details)
        {
            Text = text;
            Buttons = buttons;
            Icon = icon;
            DefaultButton = defaultButton;
            CustomOptions = customOptions;
            Details = details;
        }

        public DialogResult[] GetResults()
        {
            // The order here is the left-to-right button order and the index that DefaultButton
            // counts into. OK and any value not listed give a single OK.
            switch (Buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }

        public string GetButtonText(DialogResult result)
        {
            // Custom text wins. Otherwise the resource named like "MessageBox_Button_Yes" is used,
            // and the enum name ("Yes") when that resource is missing.
            if (CustomOptions != null && CustomOptions.TryGetValue(result, out var text))
                return text;
            return Properties.Resources.ResourceManager.GetString("MessageBox_Button_" + result) ?? result.ToString();
        }
    }

    /// <summary>The message box's view: icon, heading and text (their "[Tag]" placeholders expanded), optional details and one button per result.</summary>
    public class GarvanexMessageBoxView : Garvanex.Controls.Controls.GarvanexXtraView
    {
        public GarvanexMessageBoxView()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(10);
        }

        public IButtonControl AcceptButton { get; private set; }

        public IButtonControl CancelButton { get; private set; }

        protected override void BindViewModel()
        {
            // Rebuilds every child on each bind, so binding a new view model replaces the old
            // layout. ViewModel must be a GarvanexMessageBoxViewModel, or the cast throws.
            base.BindViewModel();
            var viewModel = (GarvanexMessageBoxViewModel)ViewModel;
            Controls.Clear();
            // Column 0 holds the icon (row 0 only); column 1 holds the heading, text and details
            // in rows 0 to 2. With no icon, column 0 stays empty.
            var table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
            var icon = GetIcon(viewModel.Icon);
            if (icon != null)
                table.Controls.Add(new PictureBox { Image = icon.ToBitmap(), Size = new Size(32, 32), Margin = new Padding(0, 0, 10, 0) }, 0, 0);
            // Heading and text wrap at 480 pixels, and their "[Tag]" placeholders are expanded;
            // the details box shows its text as given.
            table.Controls.Add(new Label { Text = UiGlobals.ToUi(viewModel.Heading ?? string.Empty), AutoSize = true, MaximumSize = new Size(480, 0), Font = new Font(Font, FontStyle.Bold) }, 1, 0);
            if (!string.IsNullOrEmpty(viewModel.Text))
                table.Controls.Add(new Label { Text = UiGlobals.ToUi(viewModel.Text), AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(3, 8, 3, 3) }, 1, 1);
            if (!string.IsNullOrEmpty(viewModel.Details))
                table.Controls.Add(new TextBox { Text = viewModel.Details, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Size = new Size(480, 120) }, 1, 2);

            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Padding = new Padding(0, 10, 0, 0) };
            var results = viewModel.GetResults();
            var defaultIndex = viewModel.DefaultButton == MessageBoxDefaultButton.Button3 ? 2 : viewModel.DefaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            // Buttons go from the last result to the first into a right-to-left flow, so they read
            // left to right in GetResults order: YesNoCancel shows Yes, No, Cancel.
            for (var i = results.Length - 1; i >= 0; i--)
            {
                // A Button with a DialogResult closes a modal form with that result when clicked,
                // which is what ShowDialog then returns.
                var button = new Button { Text = viewModel.GetButtonText(results[i]), DialogResult = results[i], AutoSize = true, MinimumSize = new Size(80, 26) };
                buttons.Controls.Add(button);
                // The default index is clamped to the last button, so Button3 on a plain OK box
                // gives index 0, the OK button.
                if (i == Math.Min(defaultIndex, results.Length - 1))
                    AcceptButton = button;
                // Cancel takes the Esc key when it is present; otherwise No does, so Esc on a
                // Yes/No box answers No. OK-only and Abort/Retry/Ignore boxes get no cancel button
                // from this loop.
                if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No && Array.IndexOf(results, DialogResult.Cancel) < 0)
                    CancelButton = button;
            }
            Controls.Add(table);
            Controls.Add(buttons);
            // Focus starts on the default button.
            ActiveControl = (Control)AcceptButton;
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            // Only four icons are drawn. MessageBoxIcon's other names (Hand, Stop, Exclamation,
            // Asterisk) share these values and map the same way, and None gets no picture.
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }

    /// <summary>The message box form, showing a GarvanexMessageBoxView.</summary>
    public class GarvanexMessageBoxForm : DevExpress.XtraEditors.XtraForm
    {
        public GarvanexMessageBoxForm(GarvanexMessageBoxViewModel viewModel)
        {
            ViewModel = viewModel;
            // The caption gets its "[Tag]" placeholders expanded, like the heading.
            Text = UiGlobals.ToUi(viewModel.Caption);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var view = new GarvanexMessageBoxView { ViewModel = viewModel, Dock = DockStyle.Fill };
            Controls.Add(view);
            // The form's accept and cancel buttons are taken from the view right after its
            // ViewModel is set, so Enter and Esc answer through the buttons the view chose.
            AcceptButton = view.AcceptButton;
            CancelButton = view.CancelButton;
            ActiveControl = (Control)view.AcceptButton;
        }

        public GarvanexMessageBoxViewModel ViewModel { get; private set; }

        /// <summary>Closes the box with Cancel from any thread.</summary>
        public void CloseFromToken()
        {
            // Setting DialogResult on a form shown modally closes it, so ShowDialog returns
            // Cancel. The IsDisposed check covers a queued close that runs after the form is gone.
            Action close = () =>
            {
                if (!IsDisposed)
                    DialogResult = DialogResult.Cancel;
            };
            // Called from the token's callback, which may be on another thread. Off the UI thread
            // the close is queued with BeginInvoke; without a window handle nothing is done.
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(close);
            else if (IsHandleCreated)
                close();
        }
    }
}

/*
 * Tests of DialogUtils: confirmations, message boxes, dialog views and a dialog shown twice. No
 * one clicks during a test, so each test hooks the static DialogShowing event, directly or through
 * UiAnswers, and clicks a button once the form is shown. Handlers added to the static event are
 * removed in finally blocks so they cannot answer other tests' dialogs. OkView is a minimal dialog
 * view whose only button closes its DialogViewModel with success.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Xunit;

namespace Tests.Net48.Garvanex
{
    [Collection("WinForms")]
    public class DialogUtilsTests
    {
        private sealed class OkView : GarvanexXtraView, IDialogView
        {
            public OkView()
            {
                var ok = new Button { Name = "ok" };
                Controls.Add(ok);
                // The click handler is attached on ViewModelBinding because the view model is set
                // after construction; the button then closes that view model with true.
                ViewModelBinding += (s, e) => ok.Click += (b, a) => ((DialogViewModel)ViewModel).Close(true);
                AcceptButton = ok;
            }

            public IDialogViewModel DialogViewModel => ViewModel as IDialogViewModel;

            /// <summary>
            /// This is set once, in the constructor, to the ok button.
            /// </summary>
            public IButtonControl AcceptButton { get; }

            public IButtonControl CancelButton => null;
        }

        [Fact]
        public void AConfirmationReturnsTheButtonTheUserChose()
        {
            using (var answers = new UiAnswers(DialogResult.No, DialogResult.Yes))
            {
                // UiAnswers answers the dialogs in order, No then Yes; the result converts to a
                // DialogResult either by cast or through its DialogResult property.
                Assert.Equal(DialogResult.No, (DialogResult)DialogUtils.ShowConfirmation("Delete?", "It is gone for good.", "Confirm"));
                Assert.Equal(DialogResult.Yes, DialogUtils.ShowConfirmation("Delete?", "It is gone for good.", "Confirm").DialogResult);
                Assert.Equal(2, answers.Shown);
            }
        }

        [Fact]
        public void EnterInAMessageBoxAnswersWithTheDefaultButton()
        {
            DialogResult focused = DialogResult.None;
            // At Shown, the focused button is the message box's default one; the handler records
            // its result and clicks it, as pressing Enter would.
            EventHandler<DialogUtils.DialogShowingEventArgs> enter = (s, e) => e.Form.Shown += (f, a) =>
            {
                focused = ((Button)e.Form.ActiveControl).DialogResult;
                ((Button)e.Form.ActiveControl).PerformClick();
            };
            DialogUtils.DialogShowing += enter;
            try
            {
                var result = DialogUtils.ShowMessageBox("Caption", "Go on?", null, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                // Button2 of OKCancel is Cancel, so Cancel is both the focused button and the
                // result.
                Assert.Equal(DialogResult.Cancel, focused);
                Assert.Equal(DialogResult.Cancel, (DialogResult)result);
                // When no default button is given, the first button, OK, is the default.
                Assert.Equal(DialogResult.OK, (DialogResult)DialogUtils.ShowMessageBox("Caption", "Go on?", null, MessageBoxButtons.OKCancel));
                Assert.Equal(DialogResult.OK, focused);
            }
            finally
            {
                DialogUtils.DialogShowing -= enter;
            }
        }

        [Fact]
        public void ADialogViewReturnsTheResultItsViewModelClosedWith()
        {
            var viewModel = new DialogViewModel { Caption = "Pick" };
            ClosedEventArgs closed = null;
            viewModel.Closed += (s, e) => closed = e;
            DialogUtils.DialogShowing += Click;
            try
            {
                // Click, hooked on DialogShowing, presses the view's ok button once the form is
                // shown.
                var result = DialogUtils.ShowDialogView(new OkView { ViewModel = viewModel });

                Assert.True(result.IsSuccess);
                // The returned result is the same ClosedEventArgs object the view model raised in
                // Closed.
                Assert.Same(result, closed);
            }
            finally
            {
                DialogUtils.DialogShowing -= Click;
            }
        }

        [Fact]
        public void ADialogShownASecondTimeClosesWithOk()
        {
            using (var dialog = DialogUtils.CreateDialog(new OkView { ViewModel = new DialogViewModel() }))
            {
                // Shown comes only the first time: each showing clicks OK once it is visible, and an OK the dialog did not take closes it as cancelled.
                dialog.VisibleChanged += (s, e) =>
                {
                    // This acts only when the dialog becomes visible, and BeginInvoke defers the
                    // click until the showing has finished, so the click runs inside the modal
                    // loop.
                    if (dialog.Visible)
                        dialog.BeginInvoke(new Action(() =>
                        {
                            ((Button)dialog.Controls[0].Controls["ok"]).PerformClick();
                            // If the click produced no result, the dialog is closed as cancelled,
                            // so the test cannot hang and the assertion fails instead.
                            if (dialog.Result == null)
                                dialog.DialogResult = DialogResult.Cancel;
                        }));
                };
                Assert.Equal(DialogResult.OK, DialogUtils.ShowDialog(dialog));
                Assert.Equal(DialogResult.OK, DialogUtils.ShowDialog(dialog));
                // Result holds the success from the last close.
                Assert.True(dialog.Result.IsSuccess);
            }
        }

        private static void Click(object sender, DialogUtils.DialogShowingEventArgs e)
        {
            // Controls[0] is the view placed in the dialog form, and the button is found by its
            // name.
            e.Form.Shown += (s, a) => ((Button)e.Form.Controls[0].Controls["ok"]).PerformClick();
        }
    }
}

/*
 * Test helpers for the WinForms tests. A collection definition makes those tests run one at a
 * time. UiAnswers answers the dialogs DialogUtils shows while it is alive: on Shown it clicks the
 * button carrying the next planned result. It subscribes to DialogShowing on construction and must
 * be disposed to unsubscribe.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Xunit;

namespace Tests.Net48.Garvanex
{
    /// <summary>The WinForms tests share one UI and run one after the other.</summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }

    /// <summary>Answers the dialogs DialogUtils shows: the next one gets the button with the given result clicked.</summary>
    public sealed class UiAnswers : IDisposable
    {
        private readonly DialogResult[] _answers;
        /// <summary>
        /// The number of dialogs seen so far, which is also the index of the next answer.
        /// </summary>
        private int _next;

        public UiAnswers(params DialogResult[] answers)
        {
            _answers = answers;
            DialogUtils.DialogShowing += OnDialogShowing;
        }

        public int Shown => _next;

        public void Dispose()
        {
            DialogUtils.DialogShowing -= OnDialogShowing;
        }

        private void OnDialogShowing(object sender, DialogUtils.DialogShowingEventArgs e)
        {
            // Once the answers run out, the last one is reused: with No, Yes the third dialog also
            // gets Yes. At least one answer is needed, since an empty array gives index -1.
            var answer = _answers[Math.Min(_next++, _answers.Length - 1)];
            e.Form.Shown += (s, a) =>
            {
                // Buttons are searched at any depth, depth first, and the first one with the
                // wanted result is clicked.
                var button = Descendants(e.Form).OfType<Button>().FirstOrDefault(x => x.DialogResult == answer);
                if (button != null)
                    button.PerformClick();
                else
                    e.Form.DialogResult = answer;
            };
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child))
                    yield return grandChild;
            }
        }
    }
}

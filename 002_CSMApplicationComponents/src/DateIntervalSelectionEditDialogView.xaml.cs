/*
 * Code-behind for the date-interval dialog that keeps the relative-days box to digits. Typed text
 * has to match the digit regex, the minus, subtract and space keys are swallowed at key-down, and
 * a paste is cancelled unless it carries non-empty digit text.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CSM.Application.Components
{
    public partial class DateIntervalSelectionEditDialogView : UserControl
    {
        /// <summary>
        /// Anchored at both ends, so "12" matches while "1a" and "-3" do not.
        /// </summary>
        private static readonly Regex IntRegex = new Regex(@"^[0-9]+$");

        public DateIntervalSelectionEditDialogView()
        {
            InitializeComponent();
        }

        private void OnRelativeModeDaysCountPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IntRegex.IsMatch(e.Text);
        }

        private void OnRelativeModeDaysCountPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // These keys are stopped at key-down, before any text is produced.
            if ((e.Key == Key.OemMinus) || (e.Key == Key.Subtract) || (e.Key == Key.Space))
            {
                e.Handled = true;
            }
        }

        private void OnRelativeModeDaysCountPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                var data = (string)e.DataObject.GetData(DataFormats.Text);
                if (string.IsNullOrEmpty(data) || !IntRegex.IsMatch(data))
                {
                    e.CancelCommand();
                    return;
                }
            }
            else
            {
                // Pastes without text, such as images or files, are cancelled.
                e.CancelCommand();
            }
        }
    }
}

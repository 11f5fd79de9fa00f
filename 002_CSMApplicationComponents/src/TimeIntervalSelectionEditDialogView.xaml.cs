/*
 * Code-behind for the time-interval dialog that limits the relative-count box to digits. Typed
 * text is rejected unless it is all digits, the minus, subtract and space keys are handled at
 * key-down, and a paste goes through only when it carries non-empty digit text.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CSM.Application.Components
{
    /// <summary>
    /// Interaction logic for TimeIntervalSelectionEditDialogView.xaml.
    /// </summary>
    public partial class TimeIntervalSelectionEditDialogView : UserControl
    {
        private static readonly Regex IntRegex = new Regex(@"^[0-9]+$");

        public TimeIntervalSelectionEditDialogView()
        {
            InitializeComponent();
        }

        private void OnRelativeModeDaysCountPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true keeps the text out of the box; for example "7" passes and
            // "." is dropped.
            e.Handled = !IntRegex.IsMatch(e.Text);
        }

        private void OnRelativeModeDaysCountPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.OemMinus) || (e.Key == Key.Subtract) || (e.Key == Key.Space))
            {
                e.Handled = true;
            }
        }

        private void OnRelativeModeDaysCountPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Pastes without text, such as files or images, are cancelled outright.
            if (!e.DataObject.GetDataPresent(DataFormats.Text))
            {
                e.CancelCommand();
                return;
            }

            // The cast follows the check above, which confirmed that text data is present.
            var data = (string) e.DataObject.GetData(DataFormats.Text);
            // Mixed text such as "12a" is cancelled as a whole rather than filtered down to its
            // digits.
            if (string.IsNullOrEmpty(data) || !IntRegex.IsMatch(data))
            {
                e.CancelCommand();
                return;
            }
        }
    }
}

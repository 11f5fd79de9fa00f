/*
 * Checks that a GarvanexCheckBox placed in a table layout gets a check box large enough for its
 * caption and font.
 */
using System.Windows.Forms;
using Garvanex.Controls.UserControls;
using Xunit;

namespace Tests.Net48.Garvanex
{
    [Collection("WinForms")]
    public class ControlsTests
    {
        [Fact]
        public void ACheckBoxInATableShowsItsBoxAndCaption()
        {
            using (var form = new Form())
            {
                var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 1 };
                var checkBox = new GarvanexCheckBox { Caption = "Keep the files copied so far" };
                table.Controls.Add(checkBox, 0, 0);
                form.Controls.Add(table);
                form.Show();
                // DoEvents lets the pending layout run before the sizes are read.
                Application.DoEvents();

                // The caption's measured text width is taken as a lower bound, not an exact size.
                Assert.True(checkBox.CheckEdit.Width >= TextRenderer.MeasureText(checkBox.Caption, checkBox.Font).Width, "width " + checkBox.CheckEdit.Width);
                Assert.True(checkBox.CheckEdit.Height >= checkBox.Font.Height, "height " + checkBox.CheckEdit.Height);
            }
        }
    }
}

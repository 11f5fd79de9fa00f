/*
 * Tests the view model behind ControlPanelControl against a stub host. The host knows a single
 * item, temp, and answers every other request with null, false or true. This lets the test see how
 * data set into the editor comes back and which items the validation flags. The view model is
 * disposable and is disposed after the test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlPanelEditorIntegration.Data;
using ControlPanelEditorIntegration.Interface;
using ControlPanels.Managed;
using Garvanex.AvaloniaIntegration;
using Xunit;

namespace GarvanexAvaloniaIntegration.Tests
{
    /// <summary>
    /// The client's side of the hosted editor: the data, validation and change notice that
    /// ControlPanelControl's view model hands on from the editor.
    /// </summary>
    public class ControlPanelControlViewModelTests
    {
        /// <summary>
        /// Stub for IExternalApp, in which GetItemsAsync is the only member returning real data.
        /// </summary>
        private class Host : IExternalApp
        {
            public Bitmap LoadIcon(string icon) => null;

            /// <summary>
            /// The dictionary key matches the Id of the item it holds.
            /// </summary>
            public Task<IDictionary<string, ControlPanelItem>> GetItemsAsync() =>
                Task.FromResult<IDictionary<string, ControlPanelItem>>(new Dictionary<string, ControlPanelItem>
                {
                    ["temp"] = new ControlPanelItem { ResourceId = 1, Id = "temp", Title = "Temp", Type = ItemType.Text },
                });

            public IDictionary<string, ControlPanelItemValue> GetItemsValues() => new Dictionary<string, ControlPanelItemValue>();

            public ControlPanelItem[] SelectControlPanelItems() => null;

            public ControlPanelItem SelectControlPanelItem(string itemId) => null;

            public bool OpenSelectIconDialog(ref string icon) => false;

            public bool ShowConfirmation(string question, string info, string caption, MessageBoxIcon icon, string questionId, CancellationToken cancellationToken) => true;
        }

        /// <summary>
        /// Builds a text item under resource 1 whose title equals its id.
        /// </summary>
        private static ControlPanelItemData Item(string id) =>
            new ControlPanelItemData { ResourceId = 1, ItemId = id, Title = id, Type = ItemType.Text };

        [Fact]
        public void SetData_GetData_AndValidationGoThroughTheEditor()
        {
            using (var viewModel = new ControlPanelControl.ControlPanelControlViewModel(new Host()))
            {
                int changes = 0;
                // Every change notice must come from the view model itself, and the count checks
                // that SetData raises exactly one.
                viewModel.Changed += (sender, e) => { Assert.Same(viewModel, sender); changes++; };

                // No layout saved yet: each item becomes a list entry.
                viewModel.SetData(new ControlPanelData { Items = new[] { Item("temp"), Item("door") } });

                Assert.Equal(1, changes);
                // BeforeApply returns true here, even though the validation below reports a
                // critical error.
                Assert.True(viewModel.BeforeApply());
                var data = viewModel.GetData();
                // GetData keeps the items in the order they were set.
                Assert.Equal(new[] { "temp", "door" }, data.Items.Select(i => i.ItemId));
                // The JSON contains an Items list holding only door, matched as a substring.
                Assert.Contains("\"Items\":[\"door\"]", data.Json);

                // "door" is not among the host's items.
                var error = Assert.Single(viewModel.GetValidationErrors());
                Assert.True(error.Critical);
            }
        }
    }
}

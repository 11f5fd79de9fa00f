using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlPanelEditorIntegration.Data;
using ControlPanelEditorIntegration.Interface;
using ControlPanels.Managed;

namespace ControlPanelEditor.Tests
{
    /// <summary>
    /// A host with the items of resource 1 given to it; its pickers hand out the queued items and
    /// its questions are answered with Confirm.
    /// </summary>
    public class FakeExternalApp : IExternalApp
    {
        public readonly Dictionary<string, ControlPanelItem> Items = new();
        public readonly Dictionary<string, ControlPanelItemValue> Values = new();
        public readonly Queue<ControlPanelItem> Picks = new();
        public bool Confirm = true;
        public int Questions;

        public FakeExternalApp(params (string Id, ItemType Type)[] items)
        {
            foreach (var (id, type) in items)
            {
                // Each item belongs to resource 1 and uses its id as its title, so tests can match
                // titles against ids.
                Items[id] = new ControlPanelItem { ResourceId = 1, Id = id, Title = id, Type = type };
            }
        }

        /// <summary>
        /// Index follows the order of the arguments; the JSON layout is passed through unchanged.
        /// </summary>
        public static ControlPanelData Data(string json, params (string Id, ItemType Type)[] items) => new ControlPanelData
        {
            Json = json,
            Items = items.Select((item, index) => new ControlPanelItemData { ResourceId = 1, ItemId = item.Id, Index = index, Title = item.Id, Type = item.Type }).ToArray(),
        };

        public Bitmap LoadIcon(string icon) => null;

        /// <summary>
        /// Returns a copy, so the editor cannot change the test's dictionary.
        /// </summary>
        public Task<IDictionary<string, ControlPanelItem>> GetItemsAsync() =>
            Task.FromResult<IDictionary<string, ControlPanelItem>>(new Dictionary<string, ControlPanelItem>(Items));

        public IDictionary<string, ControlPanelItemValue> GetItemsValues()
        {
            // Copies under a lock on Values, so the editor's polling receives a snapshot rather
            // than the live dictionary.
            lock (Values)
            {
                return new Dictionary<string, ControlPanelItemValue>(Values);
            }
        }

        /// <summary>
        /// Hands out one queued item per call, or null when the queue is empty, which stands for a
        /// cancelled pick.
        /// </summary>
        public ControlPanelItem[] SelectControlPanelItems() => Picks.Count > 0 ? new[] { Picks.Dequeue() } : null;

        public ControlPanelItem SelectControlPanelItem(string itemId) => Picks.Count > 0 ? Picks.Dequeue() : null;

        public bool OpenSelectIconDialog(ref string icon)
        {
            // Always reports a chosen icon with a fixed value.
            icon = "_7";
            return true;
        }

        public bool ShowConfirmation(string question, string info, string caption, MessageBoxIcon icon, string questionId, CancellationToken cancellationToken)
        {
            // Counts each question, so tests can check how often the editor asked.
            Questions++;
            return Confirm;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlPanelEditorIntegration.Data;
using ControlPanelEditorIntegration.Interface;
using ControlPanels.Managed;

namespace ControlPanelEditorHost
{
    /// <summary>
    /// The host's side of the editor for this example: a few items of one resource, values that
    /// change with the clock, and console output in place of the host's dialogs.
    /// </summary>
    public class ExampleExternalApp : IExternalApp
    {
        public const int ResourceId = 1;

        private readonly Dictionary<string, ControlPanelItem> _items = new[]
        {
            new ControlPanelItem { ResourceId = ResourceId, Id = "temperature", Title = "Temperature", Type = ItemType.Text },
            new ControlPanelItem { ResourceId = ResourceId, Id = "door", Title = "Door", Type = ItemType.Text },
            new ControlPanelItem { ResourceId = ResourceId, Id = "light", Title = "Light", Type = ItemType.Switch },
            new ControlPanelItem { ResourceId = ResourceId, Id = "reset", Title = "Reset alarm", Type = ItemType.Button },
        }.ToDictionary(item => item.Id);

        private int _nextItem;

        /// <summary>
        /// The panel this host had saved: the temperature and door on tiles, the door and light in
        /// the list, and a tile of an item ("siren") that the resource no longer has.
        /// </summary>
        public ControlPanelData LoadControlPanelData() => new ControlPanelData
        {
            Items = new[]
            {
                new ControlPanelItemData { ResourceId = ResourceId, ItemId = "temperature", Index = 0, Title = "Temperature", Type = ItemType.Text },
                new ControlPanelItemData { ResourceId = ResourceId, ItemId = "door", Index = 1, Title = "Door", Type = ItemType.Text },
                new ControlPanelItemData { ResourceId = ResourceId, ItemId = "light", Index = 2, Title = "Light", Type = ItemType.Switch },
                new ControlPanelItemData { ResourceId = ResourceId, ItemId = "siren", Index = 3, Title = "Siren", Type = ItemType.Switch },
            },
            Json = @"{""ViewMode"":0,
                ""ItemsViewSettings"":{""ListViewItems"":[
                    {""Title"":""Door"",""Type"":1,""Icon"":"""",""Items"":[""door""]},
                    {""Title"":""Light"",""Type"":1,""Icon"":"""",""Items"":[""light""]}]},
                ""TilesViewSettings"":{""GridWidth"":5,""GridHeight"":3,""ShouldKeepAspectRatio"":true,""TileViewItems"":[
                    {""Title"":""Temperature"",""Type"":0,""Icon"":"""",""Items"":[""temperature""],""X"":0,""Y"":0,""TileWidth"":2,""TileHeight"":2},
                    {""Title"":""Door"",""Type"":0,""Icon"":"""",""Items"":[""door""],""X"":2,""Y"":0,""TileWidth"":1,""TileHeight"":1},
                    {""Title"":""Siren"",""Type"":0,""Icon"":"""",""Items"":[""siren""],""X"":4,""Y"":2,""TileWidth"":1,""TileHeight"":1}]}}",
        };

        /// <summary>
        /// This host has no icons of its own.
        /// </summary>
        public Bitmap LoadIcon(string icon) => null;

        public Task<IDictionary<string, ControlPanelItem>> GetItemsAsync() =>
            Task.FromResult<IDictionary<string, ControlPanelItem>>(new Dictionary<string, ControlPanelItem>(_items));

        /// <summary>
        /// Temperature follows the clock's seconds, the door is open in odd minutes, the light is
        /// on in even ones.
        /// </summary>
        public IDictionary<string, ControlPanelItemValue> GetItemsValues()
        {
            var now = DateTime.Now;
            double timestamp = now.ToOADate();
            bool oddMinute = now.Minute % 2 == 1;
            return new Dictionary<string, ControlPanelItemValue>
            {
                ["temperature"] = new ControlPanelItemValue { Timestamp = timestamp, Type = ItemValueType.Double, DoubleValue = 20 + now.Second / 10.0 },
                ["door"] = new ControlPanelItemValue { Timestamp = timestamp, Class = ItemValueClass.Data_on_off, Type = ItemValueType.Bit, LongValue = oddMinute ? 1 : 0, ArgbColor = oddMinute ? 0xFFFF0000 : 0 },
                ["light"] = new ControlPanelItemValue { Timestamp = timestamp, Class = ItemValueClass.Data_on_off, Type = ItemValueType.Bit, LongValue = oddMinute ? 0 : 1 },
            };
        }

        /// <summary>
        /// In place of the host's item picker: the next of its items, in turn.
        /// </summary>
        public ControlPanelItem[] SelectControlPanelItems() => new[] { NextItem() };

        public ControlPanelItem SelectControlPanelItem(string itemId) => NextItem();

        public bool OpenSelectIconDialog(ref string icon) => false;

        /// <summary>
        /// In place of the host's message box: prints the question and answers yes.
        /// </summary>
        public bool ShowConfirmation(string question, string info, string caption, MessageBoxIcon icon, string questionId, CancellationToken cancellationToken)
        {
            Console.WriteLine($"{caption}: {question} {info} -> yes");
            return true;
        }

        private ControlPanelItem NextItem()
        {
            var item = _items.Values.ElementAt(_nextItem % _items.Count);
            _nextItem++;
            return item;
        }
    }
}

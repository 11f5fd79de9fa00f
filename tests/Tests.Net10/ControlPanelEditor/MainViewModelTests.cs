/*
 * Drives the editor as its host would: it loads saved data through SetControlPanelData and reads
 * it back through GetControlPanelData. Between these, it calls the non-public editor and
 * properties view models, reached by reflection, as MainView does. The fake host answers the
 * editor's item lookups, pickers and confirmations. Layout holds a list with the door and a 5 by 3
 * tile grid with Temp (2 by 2 at 0,0) and Door (1 by 1 at 2,0), and most tests start from that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Avalonia.Headless.XUnit;
using ControlPanel.Common;
using ControlPanel.Common.Items;
using ControlPanel.Common.Serialization;
using ControlPanel.Common.ViewItems;
using ControlPanelEditor.ViewModels;
using ControlPanelEditorIntegration.Data;
using ControlPanels.Managed;
using Newtonsoft.Json;
using Xunit;

namespace ControlPanelEditor.Tests
{
    /// <summary>
    /// The editor's jobs as its host drives them: through MainViewModel, and through the editors
    /// and properties panel that its MainView shows (CurrentEditorVM, PropertiesVM). They run on
    /// Avalonia's UI thread, as the editor does: once the headless platform is up, Avalonia's
    /// SelectionModel and collection listeners refuse calls from other threads.
    /// </summary>
    public class MainViewModelTests
    {
        private const string Layout = @"{""ViewMode"":0,
            ""ItemsViewSettings"":{""ListViewItems"":[{""Title"":""Door"",""Type"":1,""Icon"":"""",""Items"":[""door""]}]},
            ""TilesViewSettings"":{""GridWidth"":5,""GridHeight"":3,""ShouldKeepAspectRatio"":true,""TileViewItems"":[
                {""Title"":""Temp"",""Type"":0,""Icon"":"""",""Items"":[""temp""],""X"":0,""Y"":0,""TileWidth"":2,""TileHeight"":2},
                {""Title"":""Door"",""Type"":0,""Icon"":"""",""Items"":[""door""],""X"":2,""Y"":0,""TileWidth"":1,""TileHeight"":1}]}}";

        /// <summary>
        /// Temp and door match the layout's tiles; light is a switch that the list and tiles
        /// editors can add through Picks.
        /// </summary>
        private static readonly (string, ItemType)[] HostItems = { ("temp", ItemType.Text), ("door", ItemType.Text), ("light", ItemType.Switch) };

        /// <summary>
        /// CurrentEditorVM and PropertiesVM are non-public, so they are read by reflection; the
        /// cast throws if the editor shown is not of the expected type.
        /// </summary>
        private static T Shown<T>(MainViewModel vm, string property) =>
            (T)typeof(MainViewModel).GetProperty(property, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vm);

        private static ControlPanelSettings Settings(ControlPanelData data) => JsonConvert.DeserializeObject<ControlPanelSettings>(data.Json);

        private static MainViewModel Load(FakeExternalApp host, ControlPanelData data)
        {
            var vm = new MainViewModel(host);
            vm.SetControlPanelData(data);
            return vm;
        }

        [AvaloniaFact]
        public void SetControlPanelData_ShowsTheHostsTilesAndDropsItemsOfGoneResources()
        {
            var host = new FakeExternalApp(HostItems);
            var data = FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text));
            // Resource 9 is not among the host's items, which all belong to resource 1.
            data.Items = data.Items.Append(new ControlPanelItemData { ResourceId = 9, ItemId = "gone", Type = ItemType.Text }).ToArray();
            using var vm = Load(host, data);

            var tiles = Shown<TilesEditorViewModel>(vm, "CurrentEditorVM").ViewItems.Cast<TileViewItem>().ToList();
            Assert.Equal(new[] { "Temp", "Door" }, tiles.Select(t => t.Title));
            Assert.Equal((2, 0, 1, 1), (tiles[1].X, tiles[1].Y, tiles[1].TileWidth, tiles[1].TileHeight));
            Assert.IsType<ControlPanelTextItem>(tiles[0].Item);
            Assert.All(tiles, t => Assert.False(t.IsInvalid));
            Assert.Equal(ControlPanelModeType.Tiles, vm.CurrentMode);
            // The item of the missing resource is dropped on load and is not written back.
            Assert.DoesNotContain(vm.GetControlPanelData().Items, item => item.ItemId == "gone");
        }

        [AvaloniaFact]
        public void GetControlPanelData_GivesBackWhatWasSet()
        {
            var host = new FakeExternalApp(HostItems);
            using var vm = Load(host, FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text)));

            var data = vm.GetControlPanelData();
            using var reloaded = Load(host, data);
            var again = reloaded.GetControlPanelData();

            // Loading saved data and saving again gives the same JSON, so the round trip is
            // stable.
            Assert.Equal(data.Json, again.Json);
            // Saved items are expected in the order door, temp.
            Assert.Equal(new[] { "door", "temp" }, again.Items.Select(i => i.ItemId));
            var tiles = Settings(again).TilesViewSettings;
            Assert.Equal((5, 3), (tiles.GridWidth, tiles.GridHeight));
            Assert.Equal(new[] { 2, 1 }, tiles.TileViewItems.Select(t => t.TileWidth));
            Assert.Equal(new[] { "door" }, Settings(again).ItemsViewSettings.ListViewItems.SelectMany(l => l.Items));
        }

        [AvaloniaFact]
        public void ListEditor_AddsMovesAndRemovesItems()
        {
            var host = new FakeExternalApp(HostItems);
            using var vm = Load(host, FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text)));
            int changes = 0;
            vm.DataChanged += (_, _) => changes++;

            // The tiles editor's view-mode button switches to the list.
            Shown<TilesEditorViewModel>(vm, "CurrentEditorVM").ToggleViewMode(null);
            Assert.Equal(ControlPanelModeType.List, vm.CurrentMode);
            var list = Shown<ItemsEditorViewModel>(vm, "CurrentEditorVM");
            // The first switch rebuilds the list from the tiles, row by row.
            Assert.Equal(new[] { "Temp", "Door" }, list.ViewItems.Select(v => v.Title));

            // The list editor's add command takes its item from the host's picker, so the queued
            // light is what gets added.
            host.Picks.Enqueue(host.Items["light"]);
            list.AddGenericItem(null);
            Assert.Equal(new[] { "Temp", "Door", "light" }, list.ViewItems.Select(v => v.Title));
            Assert.IsType<ControlPanelSwitchItem>(list.ViewItems[2].Item);

            // As the list box bound to Selection does, the selection works on the shown items.
            list.Selection.Source = list.ViewItems;
            list.Selection.Select(2);
            // Moving light (index 2) up swaps it with Door.
            list.MoveUp(null);
            Assert.Equal(new[] { "Temp", "light", "Door" }, list.ViewItems.Select(v => v.Title));

            list.Selection.Clear();
            list.Selection.Select(0);
            list.RemoveItem(null);
            Assert.Equal(new[] { "light", "Door" }, list.ViewItems.Select(v => v.Title));

            var saved = Settings(vm.GetControlPanelData());
            Assert.Equal(ControlPanelModeType.List, saved.ViewMode);
            Assert.Equal(new[] { "light", "door" }, saved.ItemsViewSettings.ListViewItems.SelectMany(l => l.Items));
            // The add, move and remove each raise DataChanged at least once.
            Assert.True(changes >= 3);

            // The list editor's view-mode button switches back to the tiles, which take the list's
            // new entry.
            list.ToggleViewMode(null);
            Assert.Equal(ControlPanelModeType.Tiles, vm.CurrentMode);
            Assert.Contains(Shown<TilesEditorViewModel>(vm, "CurrentEditorVM").ViewItems, t => t.Title == "light");
        }

        [AvaloniaFact]
        public void EditingATitle_ChangesTheSavedDataAndRaisesDataChanged()
        {
            var host = new FakeExternalApp(HostItems);
            using var vm = Load(host, FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text)));
            int changes = 0;
            vm.DataChanged += (_, _) => changes++;

            var properties = Shown<PropertiesViewModel>(vm, "PropertiesVM");
            // Door appears both as a list row and as a tile; the type check picks the tile.
            properties.SelectedViewItem = properties.ViewItems.Single(v => v.Title == "Door" && v is TileViewItem);
            properties.SelectedItemProperties.Title = "Front door";

            // One title edit raises exactly one DataChanged.
            Assert.Equal(1, changes);
            Assert.Equal(new[] { "Temp", "Front door" }, Settings(vm.GetControlPanelData()).TilesViewSettings.TileViewItems.Select(t => t.Title));
        }

        [AvaloniaFact]
        public void TilesEditor_PlacesANewTileAndMovesAndResizesTheSelectedOne()
        {
            var host = new FakeExternalApp(HostItems);
            using var vm = Load(host, FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text)));
            var tiles = Shown<TilesEditorViewModel>(vm, "CurrentEditorVM");

            // A drag over the free cells (3,1)-(4,2) marks where the new tile goes.
            tiles.UpdateSelectionTile(3, 1, 4, 2);
            Assert.True(tiles.CanAddGenericTile(null));
            host.Picks.Enqueue(host.Items["light"]);
            tiles.AddGenericTile(null);
            Assert.Equal((3, 1, 2, 2), (tiles.SelectedTile.X, tiles.SelectedTile.Y, tiles.SelectedTile.TileWidth, tiles.SelectedTile.TileHeight));

            // The door tile cannot grow over the temperature tile, but can grow down.
            Assert.True(tiles.SelectTile(2, 0, false));
            // Width 2 from column 1 would cover column 1, which Temp holds through rows 0 and 1,
            // so the move is refused.
            Assert.False(vm.SetSelectedTilePosition(1, 0, 2, 1));
            // Height 3 fills rows 0 to 2 in column 2, clear of the new tile in columns 3 and 4,
            // and fits the grid height of 3.
            Assert.True(vm.SetSelectedTilePosition(2, 0, 1, 3));

            var saved = Settings(vm.GetControlPanelData()).TilesViewSettings.TileViewItems;
            // Tiles are saved in the order they were added, with the edits applied.
            Assert.Equal(new[] { (0, 0, 2, 2), (2, 0, 1, 3), (3, 1, 2, 2) }, saved.Select(t => (t.X, t.Y, t.TileWidth, t.TileHeight)));
        }

        [AvaloniaFact]
        public void DeclinedGridShrink_KeepsTheSelectedTileEditable()
        {
            // The host declines every confirmation.
            var host = new FakeExternalApp(HostItems) { Confirm = false };
            using var vm = Load(host, FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text)));
            var tiles = Shown<TilesEditorViewModel>(vm, "CurrentEditorVM");
            var properties = Shown<PropertiesViewModel>(vm, "PropertiesVM");

            // Width 1 would clip the selected temperature tile and drop the door tile; the user declines.
            Assert.True(tiles.SelectTile(0, 0, false));
            properties.GridWidth = 1;
            // The shrink asks once and, when declined, the width stays at 5.
            Assert.Equal((1, 5), (host.Questions, properties.GridWidth));

            // After the declined shrink, the selected Temp tile can still be moved: Y 1 with
            // height 2 ends on the last row.
            properties.TileY = 1;
            var saved = Settings(vm.GetControlPanelData()).TilesViewSettings.TileViewItems;
            Assert.Equal(new[] { (0, 1, 2, 2), (2, 0, 1, 1) }, saved.Select(t => (t.X, t.Y, t.TileWidth, t.TileHeight)));
        }

        [AvaloniaFact]
        public void MissingItems_AreValidationErrorsUntilReplaced()
        {
            // The host has no door any more; the door is on a tile only.
            var host = new FakeExternalApp(("temp", ItemType.Text), ("light", ItemType.Switch));
            var layout = JsonConvert.DeserializeObject<ControlPanelSettings>(Layout);
            // An empty list leaves the door only on its tile, so exactly one validation error is
            // expected.
            layout.ItemsViewSettings.ListViewItems = new ListViewItemSettings[0];
            using var vm = Load(host, FakeExternalApp.Data(JsonConvert.SerializeObject(layout), ("temp", ItemType.Text), ("door", ItemType.Text)));
            // BeforeApply returns true even though a critical validation error remains.
            Assert.True(vm.BeforeApply());

            var error = Assert.Single(vm.GetValidationErrors());
            Assert.True(error.Critical);
            Assert.Equal(Resources.STR_MainViewModel_ValidationErrorMessage, error.Message);
            Assert.False(string.IsNullOrEmpty(error.Message));

            // The user gives the invalid door tile another item of the host.
            var properties = Shown<PropertiesViewModel>(vm, "PropertiesVM");
            properties.SelectedViewItem = properties.ViewItems.Single(v => v.IsInvalid && v is TileViewItem);
            host.Picks.Enqueue(host.Items["light"]);
            // AddItem takes the queued light from the host and puts it on the selected invalid
            // tile.
            properties.AddItem(null);

            Assert.Empty(vm.GetValidationErrors());
            // The replacement is saved with the host's type, Switch.
            Assert.Contains(vm.GetControlPanelData().Items, item => item.ItemId == "light" && item.Type == ItemType.Switch);
        }

        [AvaloniaFact]
        public void HostValues_ReachTheShownItems()
        {
            var host = new FakeExternalApp(HostItems);
            var time = new DateTime(2026, 1, 2, 3, 4, 5);
            host.Values["temp"] = new ControlPanelItemValue { Timestamp = time.ToOADate(), Type = ItemValueType.Double, DoubleValue = 21.5, ArgbColor = 0xFFFF0000 };
            // Data_on_off with a bit value of 1 is expected to show as an on state labelled "On".
            host.Values["door"] = new ControlPanelItemValue { Timestamp = time.ToOADate(), Class = ItemValueClass.Data_on_off, Type = ItemValueType.Bit, LongValue = 1 };
            using var vm = Load(host, FakeExternalApp.Data(Layout, ("temp", ItemType.Text), ("door", ItemType.Text)));

            var tiles = Shown<TilesEditorViewModel>(vm, "CurrentEditorVM").ViewItems;
            var temp = (ControlPanelTextItem)tiles[0].Item;
            var door = (ControlPanelTextItem)tiles[1].Item;
            // The tiles editor polls the host at once when it starts, then every few seconds.
            SpinWait.SpinUntil(() => door.IsOnState, TimeSpan.FromSeconds(10));

            // The number is formatted with the current culture, so the expectation is built the
            // same way.
            Assert.Equal(21.5.ToString("0.##"), temp.TextValue);
            // The host's colour is expected back as a background string with a lower alpha,
            // "#33FF0000".
            Assert.Equal("#33FF0000", temp.BackgroundColor);
            // The host's OLE Automation timestamp is expected back as the same DateTime.
            Assert.Equal(time, temp.TimeStamp);
            Assert.True(door.HasOnOffState);
            Assert.Equal("On", door.TextValue);
        }
    }
}

/*
 * Headless Avalonia tests of the viewer's windows and controls, plus one plain test of the tile
 * layout arithmetic. Most tests build a MainViewModel, set its view items, show a MainWindow, and
 * use Settle to push rendering, dispatcher jobs and layout through before reading the visual tree.
 * Text checks go through VisibleTexts, so they see only what a user would see, in visual-tree
 * order. Clicks are sent as mouse down and up at a control's centre, mapped into window
 * coordinates.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using ControlPanel.Common;
using ControlPanel.Common.Controls;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewItems;
using ControlPanelViewer;
using ControlPanelViewer.ViewModels;
using ControlPanelViewer.Views;
using ReactiveUI;
using Xunit;

namespace ControlPanel.Tests
{
    public class ViewerTests
    {
        /// <summary>
        /// Runs several passes, because work queued by one pass, such as bindings, templates or
        /// deferred layout, is only handled in the next.
        /// </summary>
        private static void Settle(Window window)
        {
            for (int i = 0; i < 5; i++)
            {
                AvaloniaHeadlessPlatform.ForceRenderTimerTick();
                Dispatcher.UIThread.RunJobs();
                window.UpdateLayout();
            }
        }

        /// <summary>
        /// Keeps the visual-tree order, so ordered assertions such as the one in
        /// ItemsView_ListsItemsWithTheirValues depend on it; hidden and empty blocks are left out.
        /// </summary>
        private static string[] VisibleTexts(Visual root) => root.GetVisualDescendants()
            .OfType<TextBlock>()
            .Where(t => t.IsEffectivelyVisible && !string.IsNullOrEmpty(t.Text))
            .Select(t => t.Text)
            .ToArray();

        private static Window Show(MainViewModel vm)
        {
            var window = new MainWindow { DataContext = vm, Width = 800, Height = 600 };
            window.Show();
            Settle(window);
            return window;
        }

        /// <summary>
        /// Wraps a single item as a Text-type list row, which is the shape ItemsView shows.
        /// </summary>
        private static ListViewItem Row(string title, ControlPanelItemBase item) =>
            new ListViewItem(ViewItemType.Text, title, new ObservableCollection<ControlPanelItemBase> { item }, string.Empty, null);

        [AvaloniaFact]
        public void Start_ShowsTheSampleTilesWithTheirValues()
        {
            // The window that App.OnFrameworkInitializationCompleted made at start.
            var window = ((IClassicDesktopStyleApplicationLifetime)Application.Current.ApplicationLifetime).MainWindow;
            window.Width = 800;
            window.Height = 600;
            window.Show();
            Settle(window);

            var tilesView = window.GetVisualDescendants().OfType<TilesView>().Single();
            // The sample layout built at start holds five tiles.
            Assert.Equal(5, tilesView.GetVisualDescendants().OfType<DefaultTileViewControl>().Count());
            var texts = VisibleTexts(tilesView);
            Assert.Contains("CPU Load", texts);
            Assert.Contains("27%", texts);
            Assert.Contains("Online", texts);
            Assert.Contains("Test 1", texts);
            Assert.Contains("updated just now", texts);

            // A tile of 3 by 3 cells on the 10 by 10 grid is laid out to 3 cells of the window.
            var cpuTile = (TileViewItem)((TilesViewModel)((MainViewModel)window.DataContext).CurrentModeViewModel).ViewItems[0];
            // The tile's pixel width is three cell widths plus one border thickness, not three
            // plus three borders.
            Assert.Equal(3 * cpuTile.CellWidth + TileViewItem.BorderThicknessSize, cpuTile.PixelTileWidth);
            // A width above 40 shows the cells were sized to the 800-pixel window and not left at
            // a small or zero size.
            Assert.True(cpuTile.CellWidth > 40);
            window.Close();
        }

        [AvaloniaFact]
        public void ItemsView_ListsItemsWithTheirValues()
        {
            var vm = new MainViewModel();
            Assert.Equal(ControlPanelModeType.ItemsView, vm.ControlPanelMode);
            vm.CurrentModeViewModel.ViewItems = new ObservableCollection<ViewItemBase>
            {
                Row("CPU Load", new ControlPanelTextItem(0, 0, "cpu") { Title = "CPU Load", TextValue = "27%", TimeStamp = DateTime.UtcNow }),
                Row("Door", new ControlPanelTextItem(1, 0, "door") { Title = "Door", TextValue = "Open", HasOnOffState = true, IsOnState = true }),
            };
            var window = Show(vm);

            var itemsView = window.GetVisualDescendants().OfType<ItemsView>().Single();
            var texts = VisibleTexts(itemsView);
            // The order follows the visual tree: each row's title and update time come before its
            // value.
            Assert.Equal(new[] { "CPU Load", "updated just now", "27%", "Door", "Open" }, texts);
            window.Close();
        }

        [AvaloniaFact]
        public void ControlPanelMode_SwitchesBetweenItemsAndTilesViews()
        {
            var vm = new MainViewModel();
            var window = Show(vm);
            var content = window.GetVisualDescendants().OfType<TransitioningContentControl>().Single();
            Assert.IsType<ItemsViewModel>(content.Content);
            Assert.Single(window.GetVisualDescendants().OfType<ItemsView>());

            // Standby mode shows the tiles view model, so the content control swaps its content.
            vm.ControlPanelMode = ControlPanelModeType.Standby;
            Settle(window);
            Assert.IsType<TilesViewModel>(content.Content);
            Assert.NotEmpty(window.GetVisualDescendants().OfType<TilesView>());

            vm.ControlPanelMode = ControlPanelModeType.ItemsView;
            Settle(window);
            Assert.IsType<ItemsViewModel>(content.Content);
            window.Close();
        }

        [AvaloniaFact]
        public void ClickOnSwitch_TogglesTheSwitchItem()
        {
            var vm = new MainViewModel();
            var light = new ControlPanelSwitchItem(0, 0, "light") { Title = "Light" };
            vm.CurrentModeViewModel.ViewItems = new ObservableCollection<ViewItemBase> { Row("Light", light) };
            var window = Show(vm);

            var toggle = window.GetVisualDescendants().OfType<ToggleControl>().Single();
            // TranslatePoint maps the toggle's centre into window coordinates, which is where
            // MouseDown and MouseUp expect their point.
            var center = toggle.TranslatePoint(new Point(toggle.Bounds.Width / 2, toggle.Bounds.Height / 2), window).Value;
            window.MouseDown(center, MouseButton.Left);
            window.MouseUp(center, MouseButton.Left);
            Settle(window);

            Assert.True(light.IsOn);
            var thumbOn = toggle.GetVisualDescendants().OfType<Border>().Single(b => b.Name == "ThumbOn");
            Assert.True(thumbOn.IsVisible);
            // In the on state, the ThumbOn border is shifted by the control's ThumbOffset through
            // a TranslateTransform.
            Assert.Equal(toggle.ThumbOffset, ((Avalonia.Media.TranslateTransform)thumbOn.RenderTransform).X);

            // The state changes during the click itself, so IsOn is asserted without a Settle.
            window.MouseDown(center, MouseButton.Left);
            window.MouseUp(center, MouseButton.Left);
            Assert.False(light.IsOn);
            window.Close();
        }

        [AvaloniaFact]
        public void ClickOnButtonTile_RunsItsCommandAndTheWindowStaysOpen()
        {
            int runs = 0;
            var test = new ControlPanelButtonItem(1, 0, "test") { Title = "Test", ExecuteCommand = ReactiveCommand.Create(() => { runs++; }) };
            // A 2 by 2 grid holding one 2 by 2 tile, so the button fills the whole view.
            var vm = new MainViewModel { ControlPanelMode = ControlPanelModeType.Standby, TilesGridWidth = 2, TilesGridHeight = 2 };
            vm.CurrentModeViewModel.ViewItems = new ObservableCollection<ViewItemBase>
            {
                new TileViewItem(ViewItemType.Indication, "Test", new ObservableCollection<ControlPanelItemBase> { test }, string.Empty, null, 0, 0, 2, 2, 1, 1, 0, 0),
            };
            var window = Show(vm);

            // The button is found by its Command being the same instance as the item's command.
            var button = window.GetVisualDescendants().OfType<Button>().Single(b => b.Command == test.ExecuteCommand);
            var center = button.TranslatePoint(new Point(button.Bounds.Width / 2, button.Bounds.Height / 2), window).Value;
            window.MouseDown(center, MouseButton.Left);
            window.MouseUp(center, MouseButton.Left);
            Settle(window);

            Assert.Equal(1, runs);
            // The click must run the command without closing the window.
            Assert.True(window.IsVisible);
            window.Close();
        }

        [Fact]
        public void TilesLayout_FitsCellsToTheViewAndCentresTheGrid()
        {
            var items = new ObservableCollection<ControlPanelItemBase> { new ControlPanelTextItem(0, 0, "t") };
            var tile = new TileViewItem(ViewItemType.Default, "t", items, string.Empty, null, 1, 0, 2, 1, 1, 1, 0, 0);
            var tiles = new TilesViewModel { GridWidth = 4, GridHeight = 3 };
            // Runs without the UI thread: the view model computes cell sizes as soon as Width and
            // Height are set.
            tiles.ViewItems = new ObservableCollection<ViewItemBase> { tile };
            tiles.Width = 800;
            tiles.Height = 300;

            // Square cells of the smaller fit (300 / 3 = 100), the grid centred: (800 - 400) / 2.
            Assert.Equal((100, 100, 200, 0), (tile.CellWidth, tile.CellHeight, tile.OffsetX, tile.OffsetY));
            // Tile X = 1, so PixelX = 200 + 1 × 100 = 300; width 2 × 100 + 2 and height 1 × 100 +
            // 2 give 202 and 102, which shows a border thickness of 2.
            Assert.Equal((300, 0, 202, 102), (tile.PixelX, tile.PixelY, tile.PixelTileWidth, tile.PixelTileHeight));

            tiles.ShouldKeepAspectRatio = false;
            // Without the aspect lock the cells are 800 / 4 = 200 by 300 / 3 = 100, and the grid
            // fills the width, so the offset is 0.
            Assert.Equal((200, 100, 0), (tile.CellWidth, tile.CellHeight, tile.OffsetX));
        }

        [AvaloniaFact]
        public void NotificationUpdateTime_TellsHowLongAgoInWholeUnits()
        {
            var block = new NotificationUpdateTimeTextBlock { Time = DateTime.UtcNow.AddMinutes(-7.5) };
            // 7.5 minutes is rounded down to 7, and 150 minutes to 2 hours, so only whole units
            // are shown.
            Assert.Equal("updated 7 min ago", block.Text);

            block.Time = DateTime.UtcNow.AddMinutes(-150);
            Assert.Equal("updated 2 h ago", block.Text);

            block.Time = DateTime.UtcNow.AddDays(-3);
            Assert.Equal("updated 3 d ago", block.Text);

            block.Time = null;
            // A null time clears the text instead of showing an age.
            Assert.Equal(string.Empty, block.Text);
        }
    }
}

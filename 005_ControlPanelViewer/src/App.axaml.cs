/*
 * Starts the viewer by loading the XAML-declared application, then picks a branch by lifetime
 * type. On desktop it builds a MainViewModel with four sample control panel items shown through
 * five tiles on a 10 by 10 grid, applies a fixed colour scheme and opens it in MainWindow. On
 * single-view platforms it shows a bare MainViewModel in MainView. In both branches the view model
 * is disposed when the app exits or the view leaves the visual tree. The class also acts as the
 * icon loader handed to each tile.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data.Core.Plugins;
using Avalonia.Markup.Xaml;
using ControlPanel.Common;
using ControlPanel.Common.Interface;
using ControlPanel.Common.ViewItems;
using ControlPanel.Common.Items;
using ControlPanelViewer.ViewModels;
using ControlPanelViewer.Views;
using System.Collections.ObjectModel;
using System.Drawing;
using System;
using System.Linq;
using ReactiveUI;

namespace ControlPanelViewer
{
    public class App : Application, IIconLoader
    {
        /// <summary>
        /// Returns null for every icon name; this instance is the loader passed to each tile below.
        /// </summary>
        public Bitmap LoadIcon(string icon) => null;

        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                var vm = new MainViewModel();
                // Sample items: two text readouts, the second of which has an on/off state
                // switched on, and two buttons whose commands do nothing.
                var generalItems = new ControlPanel.Common.Items.ControlPanelItemBase[]
                {
                    new ControlPanelTextItem(0,0,string.Empty) { Title = "CPU Load", TimeStamp = DateTime.Now, TextValue = "27%"},
                    new ControlPanelButtonItem(1,0,string.Empty) { Title = "Test 1", TimeStamp = DateTime.Now, ExecuteCommand = ReactiveCommand.Create(() => { }) },
                    new ControlPanelButtonItem(2,0,string.Empty) { Title = "Test 2", TimeStamp = DateTime.Now , ExecuteCommand = ReactiveCommand.Create(() => { })},
                    new ControlPanelTextItem(3,0,string.Empty) { Title = "Indicator", TimeStamp = DateTime.Now, TextValue = "Online", IsOnState = true, HasOnOffState = true }
                };


                // Each tile wraps one item in its own collection and takes its title from that
                // item; the third and fourth tiles both show generalItems[2], so the same button
                // item appears in two tiles.
                var viewItems = new ViewItemBase[]
                {
                        new TileViewItem(ViewItemType.Indication, generalItems[0].Title, new ObservableCollection<ControlPanelItemBase>() { generalItems[0] },
                            string.Empty, this, 2,2,3,3,1,1,0,0),
                        new TileViewItem(ViewItemType.Indication, generalItems[1].Title, new ObservableCollection<ControlPanelItemBase>() { generalItems[1] },
                            string.Empty, this, 5,2,3,3,1,1,0,0),
                        new TileViewItem(ViewItemType.Indication, generalItems[2].Title, new ObservableCollection<ControlPanelItemBase>() { generalItems[2] },
                            string.Empty, this,  0,0,1,1,1,1,0,0),
                        new TileViewItem(ViewItemType.Indication, generalItems[2].Title, new ObservableCollection<ControlPanelItemBase>() { generalItems[2] },
                            string.Empty, this,  9,2,1,1,1,1,0,0),
                        new TileViewItem(ViewItemType.Indication, generalItems[3].Title, new ObservableCollection<ControlPanelItemBase>() { generalItems[3] },
                            string.Empty, this,6,6,3,3,1,1,0,0),
                };

                // The mode is set before CurrentModeViewModel is read and filled below.
                vm.ControlPanelMode = ControlPanelModeType.Standby;

                vm.CurrentModeViewModel.ViewItems = new ObservableCollection<ViewItemBase>(viewItems);
                vm.TilesGridWidth = 10;
                vm.TilesGridHeight = 10;
                vm.ShouldKeepTilesAspectRatio = true;

                // Colours are given as hex strings rather than brush objects.
                vm.CurrentModeViewModel.ViewItemsBackground = "#262A2C";
                vm.CurrentModeViewModel.ViewItemsForeground = "#FFFFFF";
                vm.CurrentModeViewModel.ViewItemsTimeStampForeground = "#6E7172";
                vm.CurrentModeViewModel.ToggleItemBrush = "#4A4D4F";
                vm.CurrentModeViewModel.ToggleItemCheckedBrush = "#008395";
                vm.CurrentModeViewModel.ToggleItemThumbBrush = "#CCCCCC";
                vm.CurrentModeViewModel.ToggleItemCheckedThumbBrush = "#FFFFFF";
                vm.CurrentModeViewModel.ToggleItemDisabledBrush = "#CCCCCC";
                vm.CurrentModeViewModel.ToggleItemDisabledThumbBrush = "#303030";
                vm.CurrentModeViewModel.SpinnerButtonBrush = "#000000";
                vm.CurrentModeViewModel.SpinnerButtonMouseOverBrush = "#c6d42a";
                vm.CurrentModeViewModel.SpinnerButtonSpinnerBrush = "#FFFF00";
                vm.CurrentModeViewModel.SpinnerButtonSpinnerDisabledBrush = "#6E7172";

                // Runs before the window is built, so the window's bindings are created without
                // the data annotations validator registered.
                DisableAvaloniaDataAnnotationValidation();
                desktop.MainWindow = new MainWindow
                {
                    DataContext = vm,
                };

                // Ties disposal of the view model to the end of the desktop lifetime.
                desktop.Exit += (_, _) =>
                {
                    vm.Dispose();
                };
            }
            else if (ApplicationLifetime is ISingleViewApplicationLifetime singleViewPlatform)
            {
                // This branch sets no items, grid size or colours on the view model.
                var vm = new MainViewModel();
                var view = new MainView()
                { 
                    DataContext = vm
                };
                // Disposal here is tied to the view being removed from the visual tree.
                view.DetachedFromVisualTree += (_, _) =>
                {
                    vm.Dispose();
                };
                singleViewPlatform.MainView = view;
            }

            // Runs for every lifetime, including one matching neither branch, in which case no
            // window or view is assigned.
            base.OnFrameworkInitializationCompleted();
        }

        /// <summary>
        /// Removes every DataAnnotationsValidationPlugin from Avalonia's global validator list; the
        /// matches are copied to an array first because removing from DataValidators while OfType
        /// is still enumerating it would fail.
        /// </summary>
        private void DisableAvaloniaDataAnnotationValidation()
        {
            // Get an array of plugins to remove
            var dataValidationPluginsToRemove =
                BindingPlugins.DataValidators.OfType<DataAnnotationsValidationPlugin>().ToArray();

            // remove each entry found
            foreach (var plugin in dataValidationPluginsToRemove)
            {
                BindingPlugins.DataValidators.Remove(plugin);
            }
        }
    }
}

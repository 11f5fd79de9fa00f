/*
 * View model for the list editor of control panel items. It keeps the inherited ViewItems
 * collection in step with tiles, the external application and the add, remove and move commands,
 * and reports each change to the main view model through IMainViewModelCallback. The constructor
 * starts a background thread that polls the external application every five seconds while the main
 * mode is Edit, writing timestamps, background colors and text or switch states into the items.
 * Every add, remove, clear or move on ViewItems is done under a lock on that collection, shared
 * with the polling thread. Dispose stops and joins the thread.
 */
using Avalonia.Controls.Selection;
using Avalonia.Media;
using Avalonia.Metadata;
using ControlPanel.Common;
using ControlPanel.Common.Interface;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewItems;
using ControlPanelEditor.Helpers;
using ControlPanelEditor.Interface;
using ControlPanelEditorIntegration.Interface;
using DynamicData;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using ControlPanels.Managed;
using ItemClass = ControlPanels.Managed.ItemValueClass;
using ControlPanelModeType = ControlPanel.Common.ControlPanelModeType;


namespace ControlPanelEditor.ViewModels
{
    public class ItemsEditorViewModel :
        ItemsEditorViewModelBase,
        IDisposable
    {
        /// <summary>
        /// Multi-selection model; its PropertyChanged drives SelectedViewItem and the command
        /// availability checks through OnItemsSelectionChanged.
        /// </summary>
        public SelectionModel<ViewItemBase> Selection { get; } = new SelectionModel<ViewItemBase> { SingleSelect = false };

        public IIconLoader IconLoader { get; }
            
        public IReadOnlyList<ViewItemBase> SelectedViewItems => Selection.SelectedItems;

        /// <summary>
        /// The setter does not raise PropertyChanged; on a real change it forwards
        /// Selection.SelectedItem, not the assigned value, to the main view model.
        /// </summary>
        public ListViewItem SelectedViewItem
        {
            get => _selectedViewItem;
            set
            {
                if (_selectedViewItem != value)
                {
                    _selectedViewItem = value;

                    _mainViewModelCallback.OnSelectedItemChanged(Selection.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Reading resets the flag: the first read after an add or remove returns true and later
        /// reads return false until the next change.
        /// </summary>
        public bool IsItemsChanged
        {
            get
            {
                if (_isItemsChanged)
                {
                    _isItemsChanged = false;

                    return true;
                }

                return false;
            }

            private set 
            { 
                _isItemsChanged = value;
            } 
        }

        public bool IsItemsSelected
        {
            get => _isItemsSelected;
            set => this.RaiseAndSetIfChanged(ref _isItemsSelected, value);
        }

        public string ItemBorder
        {
            get => _itemBorder;
            set => this.RaiseAndSetIfChanged(ref _itemBorder, value);
        }

        public string ItemSelection
        {
            get => _itemSelection;
            set => this.RaiseAndSetIfChanged(ref _itemSelection, value);
        }

        public string ItemSelected
        {
            get => _itemSelected;
            set => this.RaiseAndSetIfChanged(ref _itemSelected, value);
        }

        public string ItemSelectionSelected
        {
            get => _itemSelectionSelected;
            set => this.RaiseAndSetIfChanged(ref _itemSelectionSelected, value);
        }

        public IImage RemoveTileIcon { get; }

        public IImage AddTileIcon { get; }

        public IImage MoveUpIcon { get; }

        public IImage MoveDownIcon { get; }

        /// <summary>
        /// The icons are loaded once here, and the polling thread starts immediately, so it can run
        /// before Initialize fills ViewItems.
        /// </summary>
        public ItemsEditorViewModel(
            IExternalApp externalApp,
            IMainViewModelCallback mainViewModelCallback, 
            IIconLoader iconLoader)
        {
            _externalApp = externalApp;
            _mainViewModelCallback = mainViewModelCallback;
            IconLoader = iconLoader;

            RemoveTileIcon = ImageHelper.ConvertToAvaloniaImage(IconLoader.LoadIcon("_42"));
            AddTileIcon = ImageHelper.ConvertToAvaloniaImage(IconLoader.LoadIcon("_41"));
            MoveUpIcon = ImageHelper.ConvertToAvaloniaImage(IconLoader.LoadIcon("_104"));
            MoveDownIcon = ImageHelper.ConvertToAvaloniaImage(IconLoader.LoadIcon("_101"));
            Selection.PropertyChanged += OnItemsSelectionChanged;

            _terminationEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            _itemsValuesUpdateThread = new Thread(ItemsValuesUpdateFunc);
            _itemsValuesUpdateThread.Start();
        }

        /// <summary>
        /// The order matters: the event is set first so the thread's wait returns, and Join waits
        /// for it to exit before the handle it waits on is disposed.
        /// </summary>
        public void Dispose()
        {
            Selection.PropertyChanged -= OnItemsSelectionChanged;

            _terminationEvent.Set();
            _itemsValuesUpdateThread.Join();
            _terminationEvent.Dispose();
        }

        /// <summary>
        /// Colors are applied before the items enter the shared list, so the polling thread never
        /// sees uncolored items; the clear and add happen under one lock.
        /// </summary>
        public void Initialize(IReadOnlyList<ViewItemBase> viewItems)
        {
            ApplyViewItemsColors(viewItems);

            lock (ViewItems)
            {
                ViewItems.Clear();
                ViewItems.Add(viewItems);
            }
        }

        /// <summary>
        /// Merges by Equals. With ViewItems {A, B} and tiles {B, C}, A is removed, B gets C's
        /// sibling tile's title and icon copied from the matching tile, and a new ListViewItem is
        /// built from C. Matched items are updated in place and removals are collected first.
        /// </summary>
        public void InitializeFromTiles(IReadOnlyList<ViewItemBase> tiles)
        {
            var itemsToRemove = new List<ViewItemBase>();

            // Items are checked and removed in local list to minimize list locking time
            foreach (var viewItem in ViewItems)
            {
                var tileFound = false;
                foreach (var tile in tiles)
                {
                    if (viewItem.Equals(tile))
                    {
                        viewItem.Icon = tile.Icon;
                        viewItem.Title = tile.Title;
                        tileFound = true;

                        break;
                    }
                }

                if (!tileFound)
                {
                    itemsToRemove.Add(viewItem);
                }
            }

            lock (ViewItems)
            {
                // One locked removal of the collected items.
                ViewItems.Remove(itemsToRemove);
            }

            // This second pass sees ViewItems after the removals.
            var itemsToAdd = new List<ViewItemBase>();
            foreach (var tile in tiles)
            {
                // Check if exist to avoid another item added with the same id
                var tileFound = false;
                foreach (var viewItem in ViewItems)
                {
                    if (viewItem.Equals(tile))
                    {
                        tileFound = true;
                        break;
                    }
                }

                if (!tileFound)
                {
                    itemsToAdd.Add(tile);
                }
            }

            if (itemsToAdd.Count > 0)
            {
                var listViewItems = new List<ListViewItem>();
                foreach (var itemToAdd in itemsToAdd)
                {
                    // A new ListViewItem copies the tile's type, title, items, icon, icon loader,
                    // item title and invalid flag, so the tile object itself is never inserted.
                    var viewItem =
                        new ListViewItem(itemToAdd.Type, itemToAdd.Title, itemToAdd.Items, itemToAdd.Icon,
                            itemToAdd.IconLoader)
                        {
                            ItemTitle = itemToAdd.ItemTitle,
                            IsInvalid = itemToAdd.IsInvalid,
                        };
                    listViewItems.Add(viewItem);
                }

                // Colors are applied before the lock is taken, keeping the locked section to the
                // insertion only.
                ApplyViewItemsColors(listViewItems);

                lock (ViewItems)
                {
                    ViewItems.Add(listViewItems);
                }
            }
        }

        public void AddGenericItem(object param)
        {
            AddViewItem(ViewItemType.Generic);
        }

        public bool CanAddSimpleItem(object param)
        {
            return true;
        }


        public void RemoveItem(object param)
        {
            RemoveSelectedItems();
        }


        [DependsOn("SelectedViewItems")]
        public bool CanRemoveItem(object param)
        {
            // Availability is recomputed when SelectedViewItems changes, through the DependsOn
            // attribute and the property change raised in OnItemsSelectionChanged.
            return SelectedViewItems.Count > 0;
        }

        public void MoveDown(object param)
        {
            if (SelectedViewItems.Count == 0)
            {
                return;
            }

            var firstItem = SelectedViewItems.OfType<ListViewItem>().First();
            var lastItem = SelectedViewItems.OfType<ListViewItem>().Last();
            if (firstItem == null || lastItem == null)
            {
                return;
            }

            lock (ViewItems)
            {
                // Moves the item just after the last selected one to the index of the first
                // selected one. With A B C D and B, C selected, D at index 3 moves to index 1,
                // giving A D B C, so the selected block shifts down by one.
                ViewItems.Move(ViewItems.IndexOf(lastItem) + 1, ViewItems.IndexOf(firstItem));
            }

            // While the main view model handles the change, calls back into SetSelectedViewItem
            // are ignored, so the multi-selection is not replaced by a single item.
            _isSelectionUpdateFreezed = true;
            _mainViewModelCallback.OnListViewItemsChanged();
            _isSelectionUpdateFreezed = false;
        }

        [DependsOn("SelectedViewItems")]
        public bool CanMoveDown(object param)
        {
            if (SelectedViewItems.Count == 0)
            {
                return false;
            }

            var lastItem = SelectedViewItems.OfType<ListViewItem>().Last();
            // Down is allowed only when the last selected item is not already at the end of
            // ViewItems.
            return lastItem != null && ViewItems.IndexOf(lastItem) < ViewItems.Count - 1;
        }

        public void MoveUp(object param)
        {
            var firstItem = SelectedViewItems.OfType<ListViewItem>().First();
            var lastItem = SelectedViewItems.OfType<ListViewItem>().Last();
            if (firstItem == null || lastItem == null)
            {
                return;
            }

            lock (ViewItems)
            {
                // Moves the item just before the first selected one to the index of the last
                // selected one. With A B C D and B, C selected, A moves from 0 to 2, giving B C A
                // D.
                ViewItems.Move(ViewItems.IndexOf(firstItem) - 1, ViewItems.IndexOf(lastItem));
            }

            _isSelectionUpdateFreezed = true;
            _mainViewModelCallback.OnListViewItemsChanged();
            _isSelectionUpdateFreezed = false;
        }

        [DependsOn("SelectedViewItems")]
        public bool CanMoveUp(object param)
        {
            if (SelectedViewItems.Count == 0)
            {
                return false;
            }

            var firstItem = SelectedViewItems.OfType<ListViewItem>().First();
            // Up is allowed only when the first selected item is not already at index 0.
            return firstItem != null && ViewItems.IndexOf(firstItem) > 0;
        }

        public void ToggleViewMode(object param)
        {
            // Leaving Edit mode also pauses the polling thread, which updates values only in Edit
            // mode.
            _mainViewModelCallback.CurrentMode = ControlPanelModeType.Tiles;
        }

        public bool CanToggleViewMode(object param)
        {
            return true;
        }


        /// <summary>
        /// Any item that is not a ListViewItem sets SelectedItem to null.
        /// </summary>
        public override void SetSelectedViewItem(ViewItemBase selectedViewItem)
        {
            if (_isSelectionUpdateFreezed)
            {
                return;
            }

            Selection.SelectedItem = selectedViewItem as ListViewItem;
        }

        public override void RemoveSelectedViewItems()
        {
            RemoveSelectedItems();
        }

        /// <summary>
        /// Copies the title and icon into the first ListViewItem equal to viewItem; if none
        /// matches, nothing changes.
        /// </summary>
        public void UpdateItemData(ViewItemBase viewItem)
        {
            // Find item to update
            foreach (var item in ViewItems.OfType<ListViewItem>())
            {
                if (item.Equals(viewItem))
                {
                    item.Title = viewItem.Title;
                    item.Icon = viewItem.Icon;
                    break;
                }
            }
        }

        /// <summary>
        /// Runs for any selection property change. It raises SelectedViewItems so the DependsOn
        /// checks for remove and move are re-evaluated.
        /// </summary>
        private void OnItemsSelectionChanged(object sender, PropertyChangedEventArgs e)
        {
            SelectedViewItem = Selection.SelectedItem as ListViewItem;
            this.RaisePropertyChanged(nameof(SelectedViewItems));
        }

        private void AddViewItem(ViewItemType viewItemType)
        {
            if (_externalApp == null)
            {
                return;
            }

            // The external application supplies the items to add; a null or empty result adds
            // nothing and sends no notification.
            var viewItems = _externalApp.SelectControlPanelItems();
            if (viewItems == null || viewItems.Length == 0)
            {
                return;
            }

            var listViewItems = new List<ListViewItem>();
            foreach (var viewItem in viewItems)
            {
                // Create new items
                var controlPanelItems = new ObservableCollection<ControlPanelItemBase>();
                // Each selected entry becomes a ListViewItem that holds exactly one control panel
                // item, has an empty icon and takes its item title from that item.
                var controlPanelItem = ControlPanelItemHelper.CreateNewControlPanelItem(viewItem);
                controlPanelItems.Add(controlPanelItem);

                var listViewItem = new ListViewItem(
                    viewItemType,
                    viewItem.Title,
                    controlPanelItems,
                    string.Empty, 
                    IconLoader)
                {
                    ItemTitle = controlPanelItem.Title
                };

                ApplyViewItemColors(listViewItem);

                listViewItems.Add(listViewItem);
            }

            lock (ViewItems)
            {
                ViewItems.Add(listViewItems);
            }

            // The flag is set before the callback, so code run by OnListViewItemsChanged already
            // reads IsItemsChanged as true.
            IsItemsChanged = true;
            _mainViewModelCallback.OnListViewItemsChanged();
        }

        private void RemoveSelectedItems()
        {
            // The selection is copied into a local list before any removal, so the removal loop
            // does not walk SelectedViewItems itself.
            var removeList = new List<ViewItemBase>();
            foreach (var item in SelectedViewItems)
            {
                if (item != null)
                {
                    removeList.Add(item);
                }
            }

            lock (ViewItems)
            {
                foreach (var item in removeList)
                {
                    ViewItems.Remove(item);
                }
            }

            IsItemsChanged = true;
            _mainViewModelCallback.OnListViewItemsChanged();
            // Clearing the selected item also notifies the main view model, but only if an item
            // was selected.
            SelectedViewItem = null;
        }

        /// <summary>
        /// Polling body of the background thread; it returns at once when no external application
        /// is given.
        /// </summary>
        private void ItemsValuesUpdateFunc()
        {
            if (_externalApp == null)
            {
                return;
            }

            try
            {
                // The body runs once before the first wait, then again each time the five-second
                // wait ends without the termination event being set.
                do
                {
                    if (_mainViewModelCallback.CurrentMode == ControlPanelModeType.Edit)
                    {
                        // Values are fetched outside the lock; the lock is held only while they
                        // are written into the items.
                        var itemsValues = _externalApp.GetItemsValues();

                        lock (ViewItems)
                        {
                            // Update items values
                            foreach (var viewItem in ViewItems)
                            {
                                if (viewItem.Items.Count == 0) continue;

                                foreach (var item in viewItem.Items)
                                {
                                    // Items with no entry in the returned values keep their
                                    // previous state.
                                    if (!itemsValues.TryGetValue(item.ItemId, out var itemValue)) continue;

                                    // The timestamp arrives as an OLE Automation date number.
                                    item.TimeStamp = DateTime.FromOADate(itemValue.Timestamp);

                                    //
                                    // Set Color
                                    //
                                    var color = Color.FromUInt32(itemValue.ArgbColor);
                                    // Partial alpha means strictly between 0 and 255. Fully
                                    // transparent and fully opaque values count as having no alpha
                                    // of their own.
                                    var hasColorAlpha = 0 < color.A && color.A < byte.MaxValue;
                                    // 0xFFFF0000 has opaque alpha, so it becomes #33FF0000 with
                                    // ItemBackgroundAlpha. 0x80000000 keeps its own alpha as
                                    // #80000000. 0xFF000000, opaque black, falls to the
                                    // transparent branch.
                                    if (color.R != 0 || color.G != 0 || color.B != 0 || hasColorAlpha)
                                    {
                                        item.BackgroundColor = hasColorAlpha
                                            ? $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}"
                                            : $"#{ItemBackgroundAlpha:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
                                    }
                                    else
                                    {
                                        item.BackgroundColor = "#00000000";
                                    }

                                    //
                                    // Set Value
                                    //
                                    switch (item)
                                    {
                                        case ControlPanelTextItem textItem:
                                            textItem.TextValue = ControlPanelItemValueHelper.ConvertItemValueToText(itemValue);
                                            // Only boolean variables get an on/off state, on when
                                            // LongValue is positive; other text items keep
                                            // whatever state they had.
                                            if (itemValue.Class == ItemClass.Variable && itemValue.Type == ItemValueType.Bool)
                                            {
                                                textItem.HasOnOffState = true;
                                                textItem.IsOnState = itemValue.LongValue > 0;
                                            }
                                            break;

                                        case ControlPanelSwitchItem switchItem:
                                            // The switch is on only when the value's text form
                                            // equals TrueValueString exactly.
                                            var state = ControlPanelItemValueHelper.ConvertItemValueToText(itemValue)
                                                        == ControlPanelItemValueHelper.TrueValueString;
                                            switchItem.SetState(state);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                while (!_terminationEvent.WaitOne(TimeSpan.FromSeconds(ItemsValuesUpdateTimeout)));
            }
            catch {}
        }


        /// /////////////////////////////////////////////////////////////////////
        /// //// Private members ////////////////////////////////////////////////
        /// /////////////////////////////////////////////////////////////////////
        private readonly IExternalApp _externalApp;
        private readonly IMainViewModelCallback _mainViewModelCallback;
        private ListViewItem _selectedViewItem;
        private bool _isItemsSelected;
        /// <summary>
        /// Set only around OnListViewItemsChanged in the move methods, to make SetSelectedViewItem
        /// ignore calls made during that callback.
        /// </summary>
        private bool _isSelectionUpdateFreezed;
        private bool _isItemsChanged;
        /// <summary>
        /// Interval in seconds between polls of item values.
        /// </summary>
        private const int ItemsValuesUpdateTimeout = 5;
        /// <summary>
        /// Alpha applied to background colors that arrive fully opaque or fully transparent but
        /// with a non-black RGB.
        /// </summary>
        private const byte ItemBackgroundAlpha = 0x33;
        private readonly Thread _itemsValuesUpdateThread;
        private readonly EventWaitHandle _terminationEvent;

        /// <summary>
        /// Default hex color strings for item border and selection states, bound through the
        /// matching properties.
        /// </summary>
        private string _itemBorder = "#808080";
        private string _itemSelection = "#99C9EF";
        private string _itemSelected = "#1C5D79";
        private string _itemSelectionSelected = "#2A7DA0";
    }
}

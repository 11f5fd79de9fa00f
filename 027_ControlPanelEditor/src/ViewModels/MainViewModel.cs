/*
 * Keeps two editors of the same control-panel content in step: a list editor for text mode and a
 * tile-grid editor. It also keeps a properties panel in step with both. The colour properties
 * store a value and copy it into both editors. The On… callbacks and the grid and tile methods
 * move selection, grid size and tile geometry between the current editor and PropertiesVM. They
 * use the _isPropertiesCallbackDisabled flag so that a value this object pushes is not pushed back
 * to it. SetControlPanelData loads item data and JSON settings into both editors,
 * GetControlPanelData builds them back from both editors, and most state changes end by raising
 * DataChanged.
 */
using Avalonia.Interactivity;
using ControlPanel.Common;
using ControlPanel.Common.Items;
using ControlPanel.Common.Serialization;
using ControlPanel.Common.ViewItems;
using ControlPanel.Common.Interface;
using ControlPanel.Common.ViewModels;
using ControlPanelEditor.Interface;
using ControlPanelEditor.ViewModels;
using ControlPanelEditorIntegration.Data;
using ControlPanelEditorIntegration.Interface;
using ControlPanels.Managed;
using DynamicData;
using Newtonsoft.Json;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace ControlPanelEditor.ViewModels
{
    public class MainViewModel : ViewModelBase, IDisposable, IMainViewModelCallback, IIconLoader
    {
        /// <summary>
        /// Link to the host application, used to load icons and to fetch the items that exist now.
        /// LoadIcon and SetControlPanelData both check it for null before use.
        /// </summary>
        readonly IExternalApp _externalApp;

        /// <summary>
        /// Both editors are created in the constructor, live as long as this object, and are
        /// disposed in Dispose.
        /// </summary>
        readonly ItemsEditorViewModel _itemsEditorVM = null!;
        readonly TilesEditorViewModel _tilesEditorVM = null!;

        /// <summary>
        /// Points at one of the two editors, chosen by the control-panel mode. Selection and
        /// removal commands go to it.
        /// </summary>
        ItemsEditorViewModelBase _currentEditorVM;

        /// <summary>
        /// Set for the short time this object writes into PropertiesVM or an editor. Any guarded
        /// callback that arrives meanwhile returns at once, so a value this object pushes is not
        /// pushed back to it again.
        /// </summary>
        bool _isPropertiesCallbackDisabled = false;
        /// <summary>
        /// True after construction and after each SetControlPanelData. The next mode switch then
        /// copies the content of the view being left, even if that editor reports no changes.
        /// </summary>
        bool _isFirstControlPanelModeChange = true;

        /// <summary>
        /// Default colours as hex strings. InitializeColors and each setter below copy them into
        /// both editors.
        /// </summary>
        string _viewItemsBackground = "#FFFFFF";
        string _viewItemsForeground = "#000000";
        string _viewItemsTimeStampForeground = "#6E7172";

        string _toggleItemBrush = "#4A4D4F";
        string _toggleItemCheckedBrush = "#008395";
        string _toggleItemThumbBrush = "#CCCCCC";
        string _toggleItemCheckedThumbBrush = "#FFFFFF";
        string _toggleItemDisabledBrush = "#CCCCCC";
        string _toggleItemDisabledThumbBrush = "#303030";


        string _spinnerButtonBrush = "#4A4D4F";
        string _spinnerButtonMouseOverBrush = "#626566";
        string _spinnerButtonSpinnerBrush = "#FFFF00";
        string _spinnerButtonSpinnerDisabledBrush = "#3E4143";

        string _buttonBrush = "#4A4D4F";
        string _buttonTextBrush = "#CCCCCC";
        string _buttonDisabledBrush = "#3E4143";
        string _buttonDisabledTextBrush = "#6E7172";
        string _buttonMouseOverBrush = "#626566";
        string _buttonPressedBrush = "#1A628C";



        /// <summary>
        /// PropertiesVM must exist before the mode check below, because the starting editor is
        /// chosen from its ControlPanelMode. This object is passed twice as the second and third
        /// arguments, and it implements both IMainViewModelCallback and IIconLoader.
        /// </summary>
        public MainViewModel(IExternalApp externalApp)
        {
            _externalApp = externalApp;

            PropertiesVM = new PropertiesViewModel(externalApp, this, this);

            _itemsEditorVM = new ItemsEditorViewModel(externalApp, this, this);
            _tilesEditorVM = new TilesEditorViewModel(externalApp, this, this);

            if (PropertiesVM.ControlPanelMode == ControlPanelModeType.Text)
            {
                _currentEditorVM = _itemsEditorVM;
            }
            else
            {
                _currentEditorVM = _tilesEditorVM;
            }

            // Runs after both editors are created, because it writes into each of them.
            InitializeColors();
        }


        /// <summary>
        /// Disposes only the two editors; PropertiesVM is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _itemsEditorVM.Dispose();
            _tilesEditorVM.Dispose();
        }


        /// <summary>
        /// Returns null when there is no external application or the icon name is null or empty.
        /// Otherwise it hands the lookup to the external application.
        /// </summary>
        public Bitmap? LoadIcon(string? icon)
        {
            if (_externalApp == null)
            {
                return null;
            }

            if (String.IsNullOrEmpty(icon))
            {
                return null;
            }

            return _externalApp.LoadIcon(icon);
        }


        /// <summary>
        /// The mode is stored only in PropertiesVM. Setting it here does not swap _currentEditorVM
        /// itself; the swap is done in OnControlPanelModeChanged.
        /// </summary>
        public ControlPanelModeType CurrentMode
        {
            get => PropertiesVM.ControlPanelMode;
            set { PropertiesVM.ControlPanelMode = value; }
        }

        
        /// <summary>
        /// Each colour property works the same way: the setter stores the value and then copies it
        /// into both editors. The getter returns only the stored copy, so a colour set directly on
        /// an editor is not seen here.
        /// </summary>
        public string ViewItemsBackground
        {
            get => _viewItemsBackground;
            set
            {
                _viewItemsBackground = value;

                _tilesEditorVM.ViewItemsBackground = value;
                _itemsEditorVM.ViewItemsBackground = value;
            }
        }


        public string ViewItemsForeground
        {
            get => _viewItemsForeground;
            set
            {
                _viewItemsForeground = value;

                _tilesEditorVM.ViewItemsForeground = value;
                _itemsEditorVM.ViewItemsForeground = value;
            }
        }


        public string ViewItemsTimeStampForeground
        {
            get => _viewItemsTimeStampForeground;
            set
            {
                _viewItemsTimeStampForeground = value;

                _itemsEditorVM.ViewItemsTimeStampForeground = value;
                _tilesEditorVM.ViewItemsTimeStampForeground = value;
            }
        }


        /// <summary>
        /// The toggle brushes follow the same store-and-copy pattern as the view item colours
        /// above.
        /// </summary>
        public string ToggleItemBrush
        {
            get => _toggleItemBrush;
            set
            {
                _toggleItemBrush = value;

                _itemsEditorVM.ToggleItemBrush = value;
                _tilesEditorVM.ToggleItemBrush = value;
            }
        }


        public string ToggleItemCheckedBrush
        {
            get => _toggleItemCheckedBrush;
            set
            {
                _toggleItemCheckedBrush = value;

                _itemsEditorVM.ToggleItemCheckedBrush = value;
                _tilesEditorVM.ToggleItemCheckedBrush = value;
            }
        }


        public string ToggleItemThumbBrush
        {
            get => _toggleItemThumbBrush;
            set
            {
                _toggleItemThumbBrush = value;

                _itemsEditorVM.ToggleItemThumbBrush = value;
                _tilesEditorVM.ToggleItemThumbBrush = value;
            }
        }


        public string ToggleItemCheckedThumbBrush
        {
            get => _toggleItemCheckedThumbBrush;
            set
            {
                _toggleItemCheckedThumbBrush = value;

                _itemsEditorVM.ToggleItemCheckedThumbBrush = value;
                _tilesEditorVM.ToggleItemCheckedThumbBrush = value;
            }
        }


        public string ToggleItemDisabledBrush
        {
            get => _toggleItemDisabledBrush;
            set
            {
                _toggleItemDisabledBrush = value;

                _itemsEditorVM.ToggleItemDisabledBrush = value;
                _tilesEditorVM.ToggleItemDisabledBrush = value;
            }
        }


        public string ToggleItemDisabledThumbBrush
        {
            get => _toggleItemDisabledThumbBrush;
            set
            {
                _toggleItemDisabledThumbBrush = value;

                _itemsEditorVM.ToggleItemDisabledThumbBrush = value;
                _tilesEditorVM.ToggleItemDisabledThumbBrush = value;
            }
        }


        /// <summary>
        /// The spinner button brushes follow the same store-and-copy pattern.
        /// </summary>
        public string SpinnerButtonBrush
        {
            get => _spinnerButtonBrush;
            set
            {
                _spinnerButtonBrush = value;

                _itemsEditorVM.SpinnerButtonBrush = value;
                _tilesEditorVM.SpinnerButtonBrush = value;
            }
        }


        public string SpinnerButtonMouseOverBrush
        {
            get => _spinnerButtonMouseOverBrush;
            set
            {
                _spinnerButtonMouseOverBrush = value;

                _itemsEditorVM.SpinnerButtonMouseOverBrush = value;
                _tilesEditorVM.SpinnerButtonMouseOverBrush = value;
            }
        }


        public string SpinnerButtonSpinnerBrush
        {
            get => _spinnerButtonSpinnerBrush;
            set
            {
                _spinnerButtonSpinnerBrush = value;

                _itemsEditorVM.SpinnerButtonSpinnerBrush = value;
                _tilesEditorVM.SpinnerButtonSpinnerBrush = value;
            }
        }


        public string SpinnerButtonSpinnerDisabledBrush
        {
            get => _spinnerButtonSpinnerDisabledBrush;
            set
            {
                _spinnerButtonSpinnerDisabledBrush = value;

                _itemsEditorVM.SpinnerButtonSpinnerDisabledBrush = value;
                _tilesEditorVM.SpinnerButtonSpinnerDisabledBrush = value;
            }
        }


        /// <summary>
        /// The button brushes follow the same store-and-copy pattern.
        /// </summary>
        public string ButtonBrush
        {
            get => _buttonBrush;
            set
            {
                _buttonBrush = value;

                _itemsEditorVM.ButtonBrush = value;
                _tilesEditorVM.ButtonBrush = value;
            }
        }


        public string ButtonTextBrush
        {
            get => _buttonTextBrush;
            set
            {
                _buttonTextBrush = value;

                _itemsEditorVM.ButtonTextBrush = value;
                _tilesEditorVM.ButtonTextBrush = value;
            }
        }


        public string ButtonDisabledBrush
        {
            get => _buttonDisabledBrush;
            set
            {
                _buttonDisabledBrush = value;

                _itemsEditorVM.ButtonDisabledBrush = value;
                _tilesEditorVM.ButtonDisabledBrush = value;
            }
        }


        public string ButtonDisabledTextBrush
        {
            get => _buttonDisabledTextBrush;
            set
            {
                _buttonDisabledTextBrush = value;

                _itemsEditorVM.ButtonDisabledTextBrush = value;
                _tilesEditorVM.ButtonDisabledTextBrush = value;
            }
        }


        public string ButtonMouseOverBrush
        {
            get => _buttonMouseOverBrush;
            set
            {
                _buttonMouseOverBrush = value;

                _itemsEditorVM.ButtonMouseOverBrush = value;
                _tilesEditorVM.ButtonMouseOverBrush = value;
            }
        }


        public string ButtonPressedBrush
        {
            get => _buttonPressedBrush;
            set
            {
                _buttonPressedBrush = value;

                _itemsEditorVM.ButtonPressedBrush = value;
                _tilesEditorVM.ButtonPressedBrush = value;
            }
        }


        /// <summary>
        /// Points the properties panel at the list editor's collection whatever the current mode
        /// is, then raises DataChanged.
        /// </summary>
        public void OnListViewItemsChanged()
        {
            PropertiesVM.ViewItems = _itemsEditorVM.ViewItems;
            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Same as OnListViewItemsChanged, but for the tile editor's collection.
        /// </summary>
        public void OnTilesViewItemsChanged()
        {
            PropertiesVM.ViewItems = _tilesEditorVM.ViewItems;
            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Sends an editor's selection into the properties panel. The flag stays set during the
        /// write, so if PropertiesVM answers by calling OnSelectedControlPanelItemChanged, that
        /// call returns early and does not select the item in the editor again.
        /// </summary>
        public void OnSelectedItemChanged(ViewItemBase? selectedViewItem)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return;
            }

            _isPropertiesCallbackDisabled = true;
            PropertiesVM.SelectedViewItem = selectedViewItem;
            _isPropertiesCallbackDisabled = false;
        }


        /// <summary>
        /// A null tile only clears the selection. Otherwise the tile's X, Y, width and height are
        /// copied in before it is selected, all while the flag is set. Any SetSelectedTilePosition
        /// or Move… call those writes cause returns early, without moving the tile.
        /// </summary>
        public void OnSelectedTileChanged(TileViewItem? selectedTile)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return;
            }

            if (selectedTile == null)
            {
                _isPropertiesCallbackDisabled = true;
                PropertiesVM.SelectedViewItem = null;
                _isPropertiesCallbackDisabled = false;
                return;
            }

            _isPropertiesCallbackDisabled = true;
            PropertiesVM.TileX = selectedTile.X;
            PropertiesVM.TileY = selectedTile.Y;
            PropertiesVM.TileWidth = selectedTile.TileWidth;
            PropertiesVM.TileHeight = selectedTile.TileHeight;
            PropertiesVM.SelectedViewItem = selectedTile;
            _isPropertiesCallbackDisabled = false;
        }


        /// <summary>
        /// The opposite direction to OnSelectedItemChanged: a selection made in the properties
        /// panel is applied to the current editor, with the flag set so the editor's own selection
        /// callback is ignored.
        /// </summary>
        public void OnSelectedControlPanelItemChanged(ViewItemBase? selectedViewItem)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return;
            }

            _isPropertiesCallbackDisabled = true;
            CurrentEditorVM.SetSelectedViewItem(selectedViewItem);
            _isPropertiesCallbackDisabled = false;
        }


        /// <summary>
        /// Switches between the list and tile editors. Content is copied from the editor being left
        /// only on the first switch after construction or load, or when that editor reports
        /// changes. After a first switch, later ones keep each editor's own layout unless it was
        /// edited. DataChanged is raised in every case that is not guarded.
        /// </summary>
        public void OnControlPanelModeChanged(ControlPanelModeType mode)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return;
            }

            bool canInitializeCurrentViewFromPreviousOne = false;

            if (_isFirstControlPanelModeChange)
            {
                _isFirstControlPanelModeChange = false;
                canInitializeCurrentViewFromPreviousOne = true;
            }

            if (mode == ControlPanelModeType.Text)
            {
                if (_tilesEditorVM.IsTilesChanged)
                {
                    canInitializeCurrentViewFromPreviousOne = true;
                }

                if (canInitializeCurrentViewFromPreviousOne)
                {
                    // Tiles are turned into list order row by row. For example, tiles at
                    // (X=2,Y=0), (X=0,Y=1) and (X=1,Y=0) become the order (1,0), (2,0), (0,1).
                    var tiles = _tilesEditorVM.ViewItems.OfType<TileViewItem>().OrderBy(t => t.Y).ThenBy(t => t.X).ToList();
                    _itemsEditorVM.InitializeFromTiles(tiles);
                }

                // Uses the CurrentEditorVM setter, not the field, so a property-change
                // notification is raised when the editor really changes.
                CurrentEditorVM = _itemsEditorVM;
                PropertiesVM.ViewItems = _itemsEditorVM.ViewItems;
            }
            else
            {
                if (_itemsEditorVM.IsItemsChanged)
                {
                    canInitializeCurrentViewFromPreviousOne = true;
                }

                if (canInitializeCurrentViewFromPreviousOne)
                {
                    // The tile editor is rebuilt from the list editor's collection as it stands.
                    _tilesEditorVM.InitializeFromItems(_itemsEditorVM.ViewItems);
                }

                CurrentEditorVM = _tilesEditorVM;
                PropertiesVM.ViewItems = _tilesEditorVM.ViewItems;
            }

            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Returns true without raising DataChanged when the call is guarded or the width is
        /// unchanged. For example, if GridWidth is already 4, a call with 4 does nothing. It
        /// returns false, also without an event, when the tile editor refuses the new width.
        /// </summary>
        public bool ChangeGridWidth(int value)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return true;
            }

            if (_tilesEditorVM.GridWidth == value)
            {
                return true;
            }

            if (!_tilesEditorVM.ChangeGridWidth(value))
            {
                return false;
            }

            InvokeDataChangedEvent();

            return true;
        }


        /// <summary>
        /// Same rules as ChangeGridWidth, applied to the grid height.
        /// </summary>
        public bool ChangeGridHeight(int value)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return true;
            }

            if (_tilesEditorVM.GridHeight == value)
            {
                return true;
            }

            if (!_tilesEditorVM.ChangeGridHeight(value))
            {
                return false;
            }

            InvokeDataChangedEvent();

            return true;
        }


        /// <summary>
        /// Carries a grid size reported from the editor side into the properties panel. It does
        /// nothing when both values already match. The flag is set during the two writes, so
        /// ChangeGridWidth and ChangeGridHeight return early if they are called back, and they do
        /// not resize the tile editor a second time.
        /// </summary>
        public void OnGridSizeChanged(int gridWidth, int gridHeight)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return;
            }

            if (PropertiesVM.GridWidth == gridWidth && PropertiesVM.GridHeight == gridHeight)
            {
                return;
            }

            _isPropertiesCallbackDisabled = true;
            PropertiesVM.GridWidth = gridWidth;
            PropertiesVM.GridHeight = gridHeight;
            _isPropertiesCallbackDisabled = false;

            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Passes an item change to the editor that is not the one for the current mode: the tile
        /// editor in text mode, the list editor otherwise. This keeps the hidden view's copy of the
        /// data current.
        /// </summary>
        public void OnItemDataChanged(ViewItemBase viewItem)
        {
            if (PropertiesVM.ControlPanelMode == ControlPanelModeType.Text)
            {
                _tilesEditorVM.UpdateItemData(viewItem);
            }
            else
            {
                _itemsEditorVM.UpdateItemData(viewItem);
            }

            InvokeDataChangedEvent();
        }


        public void OnDataChanged()
        {
            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Returns true without any change while guarded. It returns false, with no event, when the
        /// tile editor rejects the position or size.
        /// </summary>
        public bool SetSelectedTilePosition(int x, int y, int w, int h)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return true;
            }

            bool result = _tilesEditorVM.SetSelectedTilePosition(x, y, w, h);

            if (!result)
            {
                return false;
            }

            InvokeDataChangedEvent();

            return true;
        }


        /// <summary>
        /// While guarded, returns the requested value unchanged and does nothing. Otherwise it
        /// returns whatever the tile editor reports and raises DataChanged whatever that result is.
        /// </summary>
        public int MoveSelectedTileHorizontal(int value)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return value;
            }

            int result = _tilesEditorVM.MoveSelectedTileHorizontal(value);

            InvokeDataChangedEvent();

            return result;
        }


        /// <summary>
        /// Vertical counterpart of MoveSelectedTileHorizontal, with the same guard and return
        /// rules.
        /// </summary>
        public int MoveSelectedTileVertical(int value)
        {
            if (_isPropertiesCallbackDisabled)
            {
                return value;
            }

            int result = _tilesEditorVM.MoveSelectedTileVertical(value);

            InvokeDataChangedEvent();

            return result;
        }


        /// <summary>
        /// Not guarded by the flag, so it always updates the tile editor and raises DataChanged.
        /// </summary>
        public void SetMaintainAspectRatio(bool flag)
        {
            _tilesEditorVM.ShouldKeepAspectRatio = flag;
            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Loads saved data into both editors and the properties panel. It first checks the items
        /// against those the external application has now, then builds the views from the JSON
        /// settings. If the settings cannot be read, each item instead becomes a single text list
        /// entry.
        /// </summary>
        public void SetControlPanelData(ControlPanelData data)
        {
            var invalidItemKeys = new HashSet<(int ResourceId, string ItemId)>();

            if (_externalApp != null)
            {
                // Runs the async fetch on the thread pool and blocks the caller until it finishes,
                // so this method stays synchronous.
                var actualItems = Task.Run(() => _externalApp.GetItemsAsync()).GetAwaiter().GetResult();

                var actualResourceIds = actualItems.Values.Select(item => item.ResourceId).ToHashSet();
                var actualItemKeys = actualItems.Values.Select(item => (item.ResourceId, item.Id)).ToHashSet();

                // Filters the items against the live ones. An item whose resource is gone is
                // dropped. An item whose resource exists but whose (ResourceId, ItemId) key is not
                // found is kept and recorded as invalid. For example, with live keys {(1,"a")},
                // saved items (1,"a"), (1,"b"), (2,"c") keep a and b, drop c, and mark b invalid.
                data = new ControlPanelData
                {
                    Json = data.Json,
                    Items = data.Items.Where(item =>
                    {
                        if (!actualResourceIds.Contains(item.ResourceId))
                        {
                            return false;
                        }

                        if (!actualItemKeys.Contains((item.ResourceId, item.ItemId)))
                        {
                            invalidItemKeys.Add((item.ResourceId, item.ItemId));
                        }

                        return true;
                    }).ToArray()
                };
            }

            ControlPanelSettings? settings = null;
            // Any deserialization exception is swallowed and leaves settings null, which selects
            // the fallback path below.
            try { settings = JsonConvert.DeserializeObject<ControlPanelSettings>(data.Json); } catch { }

            if (settings != null)
            {
                // Keyed by ItemId. If two items share an ItemId, the later one wins. Items of an
                // unknown type are skipped because CreateControlPanelItem returns null for them.
                var items = new Dictionary<string, ControlPanelItemBase>();
                foreach (var itemData in data.Items)
                {
                    var item = CreateControlPanelItem(itemData);
                    if (item != null)
                    {
                        items[item.ItemId] = item;
                    }
                }

                var listViewItems = new List<ControlPanel.Common.ViewItems.ListViewItem>();
                // Each list entry lists item IDs that are looked up in the dictionary. IDs that
                // are not found are skipped, and an entry left with no items is dropped. List and
                // tile entries that name the same ID share one item instance.
                foreach (var listViewItemSettings in settings.ItemsViewSettings.ListViewItems)
                {
                    var listViewItemCollection = new System.Collections.ObjectModel.ObservableCollection<ControlPanelItemBase>();
                    foreach (var itemId in listViewItemSettings.Items)
                    {
                        if (items.TryGetValue(itemId, out var item))
                        {
                            listViewItemCollection.Add(item);
                        }
                    }

                    if (listViewItemCollection.Count > 0)
                    {
                        var listViewItem = new ControlPanel.Common.ViewItems.ListViewItem(listViewItemSettings.Type, listViewItemSettings.Title, listViewItemCollection, listViewItemSettings.Icon, this);
                        UpdateViewItemState(listViewItem, invalidItemKeys);
                        listViewItems.Add(listViewItem);
                    }
                }

                _itemsEditorVM.Initialize(listViewItems);


                // Grid settings are written to the tile editor before tiles are built. Each
                // TileViewItem takes the editor's current CellWidth, CellHeight, OffsetX and
                // OffsetY when it is constructed.
                _tilesEditorVM.GridWidth = settings.TilesViewSettings.GridWidth;
                _tilesEditorVM.GridHeight = settings.TilesViewSettings.GridHeight;
                _tilesEditorVM.ShouldKeepAspectRatio = settings.TilesViewSettings.ShouldKeepAspectRatio;

                var tileViewItems = new List<TileViewItem>();
                foreach (var tileViewItemSettings in settings.TilesViewSettings.TileViewItems)
                {
                    var tileViewItemCollection = new System.Collections.ObjectModel.ObservableCollection<ControlPanelItemBase>();
                    foreach (var itemId in tileViewItemSettings.Items)
                    {
                        if (items.TryGetValue(itemId, out var item))
                        {
                            tileViewItemCollection.Add(item);
                        }
                    }

                    if (tileViewItemCollection.Count > 0)
                    {
                        var tileViewItem = new TileViewItem(tileViewItemSettings.Type, tileViewItemSettings.Title, tileViewItemCollection, tileViewItemSettings.Icon, this,
                            tileViewItemSettings.X, tileViewItemSettings.Y, tileViewItemSettings.TileWidth, tileViewItemSettings.TileHeight, _tilesEditorVM.CellWidth, _tilesEditorVM.CellHeight, _tilesEditorVM.OffsetX, _tilesEditorVM.OffsetY, false);
                        UpdateViewItemState(tileViewItem, invalidItemKeys);
                        tileViewItems.Add(tileViewItem);
                    }
                }

                _tilesEditorVM.Initialize(tileViewItems);


                // Assigns the field directly, so unlike the CurrentEditorVM setter no change
                // notification is raised here. PropertiesVM is then initialized with the chosen
                // editor's items and the tile grid size.
                if (settings.ViewMode == ControlPanelModeType.Text)
                {
                    _currentEditorVM = _itemsEditorVM;
                }
                else
                {
                    _currentEditorVM = _tilesEditorVM;
                }
                PropertiesVM.Initialize(settings.ViewMode, _currentEditorVM.ViewItems, _tilesEditorVM.GridWidth, _tilesEditorVM.GridHeight);

            }
            else
            {
                // Fallback when there are no usable settings. Items are taken in Index order and
                // each one becomes its own Text list entry. The tile editor is not reinitialized,
                // and the properties panel gets the default grid size.
                var viewItems = new List<ControlPanel.Common.ViewItems.ListViewItem>();

                foreach (var item in data.Items.OrderBy(item => item.Index))
                {
                    var listViewItem = CreateControlPanelItem(item);
                    if (listViewItem != null)
                    {
                        var viewItem = new ControlPanel.Common.ViewItems.ListViewItem(ViewItemType.Text, item.Title, new System.Collections.ObjectModel.ObservableCollection<ControlPanelItemBase> { listViewItem }, item.Icon, this);
                        UpdateViewItemState(viewItem, invalidItemKeys);
                        viewItems.Add(viewItem);
                    }
                }
                _itemsEditorVM.Initialize(viewItems);
                _currentEditorVM = _itemsEditorVM;

                PropertiesVM.Initialize(ControlPanelModeType.Text, _currentEditorVM.ViewItems, Parameters.DefaultGridWidth, Parameters.DefaultGridHeight);
            }

            // Reset so that the first mode switch after loading copies content into the other
            // editor.
            _isFirstControlPanelModeChange = true;

            InvokeDataChangedEvent();
        }


        /// <summary>
        /// Builds the saved form from both editors. List entries come first, then tiles. Item data
        /// is kept once per ItemId, and Index is given in order of first appearance. For example,
        /// list entries [a,b] and tiles [b,c] give a:0, b:1, c:2.
        /// </summary>
        public ControlPanelData GetControlPanelData()
        {
            var settings = new ControlPanelSettings
            {
                ViewMode = PropertiesVM.ControlPanelMode,
            };

            var itemsById = new Dictionary<string, ControlPanelItemData>();
            var items = new List<ControlPanelItemData>();
            int index = 0;

            var listViewItemSettingsCollection = new List<ListViewItemSettings>();

            foreach (var viewItem in _itemsEditorVM.ViewItems.OfType<ControlPanel.Common.ViewItems.ListViewItem>())
            {
                var itemIds = new List<string>();
                foreach (var item in viewItem.Items)
                {
                    // The ID is added before the type check, so an item of an unknown type is
                    // still named in the entry's Items, but it gets no item data record.
                    itemIds.Add(item.ItemId);

                    ItemType itemType;
                    if (item is ControlPanelTextItem)
                    {
                        itemType = ItemType.Text;
                    }
                    else if (item is ControlPanelButtonItem)
                    {
                        itemType = ItemType.Button;
                    }
                    else if (item is ControlPanelSwitchItem)
                    {
                        itemType = ItemType.Switch;
                    }
                    else
                    {
                        continue;
                    }

                    if (!itemsById.ContainsKey(item.ItemId))
                    {
                        itemsById[item.ItemId] = new ControlPanelItemData
                        {
                            ResourceId = item.ResourceId,
                            Id = item.Id,
                            ItemId = item.ItemId,
                            Index = index++,
                            Title = item.Title,
                            Type = itemType,
                        };
                    }
                }

                listViewItemSettingsCollection.Add(new ListViewItemSettings
                {
                    Title = viewItem.Title,
                    Type = viewItem.Type,
                    Icon = viewItem.Icon,
                    Items = itemIds.ToArray()
                });
            }

            settings.ItemsViewSettings.ListViewItems = listViewItemSettingsCollection.ToArray();

            var tileViewItemSettingsCollection = new List<TileViewItemSettings>();

            // Same collection rules as the list loop above, and it shares itemsById and index with
            // it. Here the tile position and size are saved as well.
            foreach (var viewItem in _tilesEditorVM.ViewItems.OfType<TileViewItem>())
            {
                var itemIds = new List<string>();
                foreach (var item in viewItem.Items)
                {
                    itemIds.Add(item.ItemId);

                    ItemType itemType;
                    if (item is ControlPanelTextItem)
                    {
                        itemType = ItemType.Text;
                    }
                    else if (item is ControlPanelButtonItem)
                    {
                        itemType = ItemType.Button;
                    }
                    else if (item is ControlPanelSwitchItem)
                    {
                        itemType = ItemType.Switch;
                    }
                    else
                    {
                        continue;
                    }

                    if (!itemsById.ContainsKey(item.ItemId))
                    {
                        itemsById[item.ItemId] = new ControlPanelItemData
                        {
                            ResourceId = item.ResourceId,
                            Id = item.Id,
                            ItemId = item.ItemId,
                            Index = index++,
                            Title = item.Title,
                            Type = itemType,
                        };
                    }
                }

                tileViewItemSettingsCollection.Add(new TileViewItemSettings
                {
                    Title = viewItem.Title,
                    Type = viewItem.Type,
                    Icon = viewItem.Icon,
                    Items = itemIds.ToArray(),
                    X = viewItem.X,
                    Y = viewItem.Y,
                    TileWidth = viewItem.TileWidth,
                    TileHeight = viewItem.TileHeight,
                });
            }

            settings.TilesViewSettings.TileViewItems = tileViewItemSettingsCollection.ToArray();

            settings.TilesViewSettings.GridWidth = _tilesEditorVM.GridWidth;
            settings.TilesViewSettings.GridHeight = _tilesEditorVM.GridHeight;
            settings.TilesViewSettings.ShouldKeepAspectRatio = _tilesEditorVM.ShouldKeepAspectRatio;

            foreach (var pair in itemsById)
            {
                items.Add(pair.Value);
            }

            // The item data goes out as a separate array; the JSON holds only the view layout and
            // the item IDs.
            var json = JsonConvert.SerializeObject(settings);

            return new ControlPanelData
            {
                Items = items.ToArray(),
                Json = json,
            };
        }


        /// <summary>
        /// Gives a single critical error, however many invalid view items there are, and none when
        /// there are none.
        /// </summary>
        public ValidationError[] GetValidationErrors()
        {
            var invalidViewItems = GetInvalidViewItems();

            if (!invalidViewItems.Any())
            {
                return Array.Empty<ValidationError>();
            }
            else
            {
                return new ValidationError[]
                {
                    new ValidationError
                    {
                        Message = Resources.STR_MainViewModel_ValidationErrorMessage,
                        Critical = true,
                    }
                };
            }
        }


        /// <summary>
        /// Does no checks before apply and always allows it.
        /// </summary>
        public bool BeforeApply()
        {
            return true;
        }


        /// <summary>
        /// Acts only on the editor for the current mode.
        /// </summary>
        public void RemoveSelectedViewItems()
        {
            CurrentEditorVM.RemoveSelectedViewItems();
        }


        /// <summary>
        /// RaiseAndSetIfChanged stores the value and raises the change notification only when the
        /// reference really differs.
        /// </summary>
        private ItemsEditorViewModelBase CurrentEditorVM
        {
            get => _currentEditorVM;
            set
            {
                this.RaiseAndSetIfChanged(ref _currentEditorVM, value);
            }
        }


        /// <summary>
        /// Set once in the constructor and used by every sync path in this class.
        /// </summary>
        PropertiesViewModel PropertiesVM { get; }


        /// <summary>
        /// Maps the stored item type to the matching item class and copies the title. It returns
        /// null for any other type, so every caller skips such items.
        /// </summary>
        ControlPanelItemBase? CreateControlPanelItem(ControlPanelItemData item)
        {
            if (item.Type == ItemType.Text)
            {
                return new ControlPanelTextItem(item.ResourceId, item.Id, item.ItemId)
                {
                    Title = item.Title,
                };
            }
            else if (item.Type == ItemType.Button)
            {
                return new ControlPanelButtonItem(item.ResourceId, item.Id, item.ItemId)
                {
                    Title = item.Title,
                };
            }
            else if (item.Type == ItemType.Switch)
            {
                return new ControlPanelSwitchItem(item.ResourceId, item.Id, item.ItemId)
                {
                    Title = item.Title,
                };
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Marks a view item invalid when any of its items has a key in the invalid set. When it
        /// has items, its ItemTitle is taken from viewItem.Item.
        /// </summary>
        void UpdateViewItemState(ViewItemBase viewItem, ISet<(int ResourceId, string ItemId)> invalidItemKeys)
        {
            viewItem.IsInvalid = viewItem.Items.Any(item => invalidItemKeys.Contains((item.ResourceId, item.ItemId)));

            if (viewItem.Items.Count > 0)
            {
                viewItem.ItemTitle = viewItem.Item.Title;
            }
        }


        /// <summary>
        /// Goes through the list editor's items and then the tile editor's, lazily. Invalid entries
        /// that have the same Item key are yielded only once, so one missing item shown in both
        /// views counts once. GetValidationErrors only calls Any, which stops at the first match.
        /// </summary>
        IEnumerable<ViewItemBase> GetInvalidViewItems()
        {
            var keys = new HashSet<(int ResourceId, string ItemId)>();
            foreach (var viewItem in _itemsEditorVM.ViewItems.Concat(_tilesEditorVM.ViewItems))
            {
                if (!viewItem.IsInvalid || viewItem.Items.Count == 0)
                {
                    continue;
                }

                var key = (viewItem.Item.ResourceId, viewItem.Item.ItemId);
                if (!keys.Add(key))
                {
                    continue;
                }

                yield return viewItem;
            }
        }


        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void InvokeDataChangedEvent()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Called only from the constructor. It copies the current stored colours into both editors
        /// through the getters, because the fields' defaults do not reach the editors any other
        /// way.
        /// </summary>
        private void InitializeColors()
        {

            _itemsEditorVM.ViewItemsBackground = ViewItemsBackground;
            _itemsEditorVM.ViewItemsForeground = ViewItemsForeground;
            _itemsEditorVM.ViewItemsTimeStampForeground = ViewItemsTimeStampForeground;

            _itemsEditorVM.ToggleItemBrush = ToggleItemBrush;
            _itemsEditorVM.ToggleItemCheckedBrush = ToggleItemCheckedBrush;
            _itemsEditorVM.ToggleItemThumbBrush = ToggleItemThumbBrush;
            _itemsEditorVM.ToggleItemCheckedThumbBrush = ToggleItemCheckedThumbBrush;
            _itemsEditorVM.ToggleItemDisabledBrush = ToggleItemDisabledBrush;
            _itemsEditorVM.ToggleItemDisabledThumbBrush = ToggleItemDisabledThumbBrush;

            _itemsEditorVM.SpinnerButtonBrush = SpinnerButtonBrush;
            _itemsEditorVM.SpinnerButtonMouseOverBrush = SpinnerButtonMouseOverBrush;
            _itemsEditorVM.SpinnerButtonSpinnerBrush = SpinnerButtonSpinnerBrush;
            _itemsEditorVM.SpinnerButtonSpinnerDisabledBrush = SpinnerButtonSpinnerDisabledBrush;

            _itemsEditorVM.ButtonBrush = ButtonBrush;
            _itemsEditorVM.ButtonTextBrush = ButtonTextBrush;
            _itemsEditorVM.ButtonDisabledBrush = ButtonDisabledBrush;
            _itemsEditorVM.ButtonDisabledTextBrush = ButtonDisabledTextBrush;
            _itemsEditorVM.ButtonMouseOverBrush = ButtonMouseOverBrush;
            _itemsEditorVM.ButtonPressedBrush = ButtonPressedBrush;

            _tilesEditorVM.ViewItemsBackground = ViewItemsBackground;
            _tilesEditorVM.ViewItemsForeground = ViewItemsForeground;
            _tilesEditorVM.ViewItemsTimeStampForeground = ViewItemsTimeStampForeground;

            _tilesEditorVM.ToggleItemBrush = ToggleItemBrush;
            _tilesEditorVM.ToggleItemCheckedBrush = ToggleItemCheckedBrush;
            _tilesEditorVM.ToggleItemThumbBrush = ToggleItemThumbBrush;
            _tilesEditorVM.ToggleItemCheckedThumbBrush = ToggleItemCheckedThumbBrush;
            _tilesEditorVM.ToggleItemDisabledBrush = ToggleItemDisabledBrush;
            _tilesEditorVM.ToggleItemDisabledThumbBrush = ToggleItemDisabledThumbBrush;

            _tilesEditorVM.SpinnerButtonBrush = SpinnerButtonBrush;
            _tilesEditorVM.SpinnerButtonMouseOverBrush = SpinnerButtonMouseOverBrush;
            _tilesEditorVM.SpinnerButtonSpinnerBrush = SpinnerButtonSpinnerBrush;
            _tilesEditorVM.SpinnerButtonSpinnerDisabledBrush = SpinnerButtonSpinnerDisabledBrush;

            _tilesEditorVM.ButtonBrush = ButtonBrush;
            _tilesEditorVM.ButtonTextBrush = ButtonTextBrush;
            _tilesEditorVM.ButtonDisabledBrush = ButtonDisabledBrush;
            _tilesEditorVM.ButtonDisabledTextBrush = ButtonDisabledTextBrush;
            _tilesEditorVM.ButtonMouseOverBrush = ButtonMouseOverBrush;
            _tilesEditorVM.ButtonPressedBrush = ButtonPressedBrush;
        }


        /// <summary>
        /// Raised after most state changes, including a full load in SetControlPanelData, but not
        /// after guarded or rejected calls.
        /// </summary>
        public event EventHandler? DataChanged;
    }
}

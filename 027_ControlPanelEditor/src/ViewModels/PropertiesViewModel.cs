using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Avalonia.Data;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Media.Imaging;
using Avalonia.Metadata;
using ControlPanel.Common;
using ControlPanel.Common.Interface;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewItems;
using ControlPanel.Common.ViewModels;
using ControlPanelEditor.Helpers;
using ControlPanelEditor.Interface;
using ControlPanels.Managed;
using ControlPanelEditorIntegration.Interface;
using DynamicData;
using ReactiveUI;

namespace ControlPanelEditor.ViewModels
{
    public class PropertiesViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Possible width of the Tile grid
        /// </summary>
        public IReadOnlyList<int> PossibleGridWidth { get; } = Enumerable.Range(1, Parameters.MaxTilesGridWidth).ToList();

        /// <summary>
        /// Possible height of the Tile grid
        /// </summary>
        public IReadOnlyList<int> PossibleGridHeight { get; } = Enumerable.Range(1, Parameters.MaxTilesGridHeight).ToList();

        /// <summary>
        /// View items
        /// </summary>
        private ObservableCollection<ViewItemBase> _viewItems = new ObservableCollection<ViewItemBase>();

        /// <summary>
        /// Selected item properties data
        /// </summary>
        private ItemPropertiesData _selectedItemProperties = new ItemPropertiesData();

        /// <summary>
        /// Width of the grid
        /// </summary>
        private int _gridWidth = Parameters.DefaultGridWidth;
        /// <summary>
        /// Height of the grid
        /// </summary>
        private int _gridHeight = Parameters.DefaultGridHeight;

        /// <summary>
        /// Width of the tile
        /// </summary>
        private int _tileWidth = 1;
        /// <summary>
        /// Height of the tile
        /// </summary>
        private int _tileHeight = 1;

        /// <summary>
        /// If true the aspect ratio should be kept
        /// </summary>
        private bool _shouldKeepAspectRatio = true;

        /// <summary>
        /// The external app implementation
        /// </summary>
        private readonly IExternalApp _externalApp;
        /// <summary>
        /// The main view model callback
        /// </summary>
        private readonly IMainViewModelCallback _mainViewModelCallback;

        /// <summary>
        /// The panel view item
        /// </summary>
        private readonly ViewItemBase _panelViewItem;
        /// <summary>
        /// The selected ctrl panel mode
        /// </summary>
        private ControlPanelModeItem _selectedControlPanelMode;
        /// <summary>
        /// The selected view item
        /// </summary>
        private ViewItemBase _selectedViewItem;

        /// <summary>
        /// The tile x position
        /// </summary>
        private int _tileX;
        /// <summary>
        /// The tile y position
        /// </summary>
        private int _tileY;

        /// <summary>
        /// Initializes the <see cref="PropertiesViewModel"/> class.
        /// </summary>
        /// <param name="externalApp">The external application interface.</param>
        /// <param name="mainViewModelCallback">The main view model callback.</param>
        /// <param name="iconLoader">The icon loader interface.</param>
        public PropertiesViewModel(IExternalApp externalApp, IMainViewModelCallback mainViewModelCallback, IIconLoader iconLoader)
        {
            this._externalApp = externalApp;
            this._mainViewModelCallback = mainViewModelCallback;
            this.IconLoader = iconLoader;

            // create combo box for selection of different modes
            ControlPanelModes = new ObservableCollection<ControlPanelModeItem>
            {
                new ControlPanelModeItem(ControlPanelModeType.Tiles, "Tiles view"),
                new ControlPanelModeItem(ControlPanelModeType.List, "List view")
            };
            // Tiles view is the first entry and therefore the default mode.
            this._selectedControlPanelMode = ControlPanelModes.First();

            // create panel view item
            this._panelViewItem = new ViewItemBase(ViewItemType.Panel, string.Empty, new ObservableCollection<ControlPanelItemBase>(), string.Empty, iconLoader)
            {
                ItemTitle = "Panel",
            };

            // The panel item is always the first entry of the view items.
            this._viewItems = new ObservableCollection<ViewItemBase>
            {
                this._panelViewItem
            };

            // initially the panel view item is selected
            this._selectedViewItem = this._panelViewItem;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.SelectedItemProperties.TitleChanged -= OnItemTitleChanged;

            if (this.SelectedViewItem != null)
            {
                this.SelectedViewItem.Items.CollectionChanged -= OnItemsCollectionChanged;
                this.SelectedViewItem.PropertyChanged -= OnSelectedViewItemPropertyChanged;
            }
        }

        /// <summary>
        /// Gets the icon loader.
        /// </summary>
        public IIconLoader IconLoader { get; }

        /// <summary>
        /// Combo box for selection of different control panel modes.
        /// </summary>
        public ObservableCollection<ControlPanelModeItem> ControlPanelModes { get; }

        /// <summary>
        /// The selected control panel mode.
        /// </summary>
        public ControlPanelModeItem SelectedControlPanelMode
        {
            get => this._selectedControlPanelMode;
            set
            {
                // Reference comparison; returning early avoids clearing the selection and telling
                // the main editor when nothing changed.
                if (value == this._selectedControlPanelMode)
                    return;

                // Selection is reset to the panel before the mode changes, so no tile stays
                // selected across a mode switch.
                this.SelectedViewItem = null;

                this.RaiseAndSetIfChanged(ref this._selectedControlPanelMode, value);
                this.RaisePropertyChanged(nameof(IsTilesModeAndCanvasSelected));
                this.RaisePropertyChanged(nameof(IsTilesModeAndTileSelected));
                // Called after the field is set, so the main editor reads the new mode through
                // ControlPanelMode.
                this._mainViewModelCallback.OnControlPanelModeChanged(ControlPanelMode);
            }
        }

        /// <summary>
        /// The control panel mode.
        /// </summary>
        public ControlPanelModeType ControlPanelMode
        {
            get => this.SelectedControlPanelMode.Mode;
            set
            {
                // An unknown mode is ignored and leaves the current mode as is.
                ControlPanelModeItem selectedControlPanelModeItem = this.ControlPanelModes.FirstOrDefault(m => m.Mode == value);

                if (selectedControlPanelModeItem is not null)
                    this.SelectedControlPanelMode = selectedControlPanelModeItem;
            }
        }

        /// <summary>
        /// View items.
        /// </summary>
        public ObservableCollection<ViewItemBase> ViewItems
        {
            get => this._viewItems;
            set
            {
                // The panel item is put first again on every assignment, so callers pass only the
                // panel elements; a list that already holds the panel item would contain it twice.
                var viewItems = new ObservableCollection<ViewItemBase>
                {
                    this._panelViewItem
                };
                viewItems.AddRange(value);

                this.RaiseAndSetIfChanged(ref this._viewItems, viewItems);
            }
        }

        /// <summary>
        /// The selected view item, may be the panel or any one view item like group, row or button.
        /// </summary>
        public ViewItemBase SelectedViewItem
        {
            get => this._selectedViewItem;
            set
            {
                // if value is null then set the this._panelViewItem
                if (value is null)
                    value = this._panelViewItem;

                if (this._selectedViewItem == value)
                    return;

                // register/deregister event handler to notice if the content of the selected view item changes
                if (this._selectedViewItem != null)
                {
                    // Handlers move from the old item to the new one, so only one item is ever
                    // listened to; otherwise edits on an earlier selection would still update this
                    // view.
                    this._selectedViewItem.Items.CollectionChanged -= OnItemsCollectionChanged;
                    this._selectedViewItem.PropertyChanged -= OnSelectedViewItemPropertyChanged;
                }

                this.RaiseAndSetIfChanged(ref this._selectedViewItem, value);

                // register/deregister event handler to notice if the content of the selected view item changes
                if (this._selectedViewItem != null)
                {
                    this._selectedViewItem.Items.CollectionChanged += OnItemsCollectionChanged;
                    this._selectedViewItem.PropertyChanged += OnSelectedViewItemPropertyChanged;
                }

                this.RaisePropertyChanged(nameof(IsCanvasSelected));
                this.RaisePropertyChanged(nameof(IsItemSelected));
                this.RaisePropertyChanged(nameof(IsSelectedItemInvalid));
                this.RaisePropertyChanged(nameof(IsTilesModeAndCanvasSelected));
                this.RaisePropertyChanged(nameof(IsTilesModeAndTileSelected));
                this.RaisePropertyChanged(nameof(ItemText));
                // Rebuilds the properties data for the new item and tells the main editor, after
                // the bindings above are refreshed.
                OnSelectedItemChanged();
            }
        }

        /// <summary>
        /// If true the canvas is selected
        /// </summary>
        public bool IsCanvasSelected
        {
            get => this.SelectedViewItem == this._panelViewItem;
        }

        /// <summary>
        /// If true an item is selected
        /// </summary>
        public bool IsItemSelected
        {
            get => this.SelectedViewItem != this._panelViewItem;
        }

        /// <summary>
        /// If true the selected item is invalid
        /// </summary>
        public bool IsSelectedItemInvalid
        {
            // The panel itself is never reported as invalid.
            get => this.SelectedViewItem != null && this.SelectedViewItem != this._panelViewItem && this.SelectedViewItem.IsInvalid;
        }

        /// <summary>
        /// If true the canvas is selected and mode is tiles
        /// </summary>
        public bool IsTilesModeAndCanvasSelected
        {
            get => this.ControlPanelMode == ControlPanelModeType.Tiles && this.SelectedViewItem == this._panelViewItem;
        }

        /// <summary>
        /// If true a tile is selected and mode is tiles
        /// </summary>
        public bool IsTilesModeAndTileSelected
        {
            get => this.ControlPanelMode == ControlPanelModeType.Tiles && this.SelectedViewItem != this._panelViewItem;
        }

        /// <summary>
        /// A string for the selected item which can be "Item" or "Items"
        /// </summary>
        public string ItemText
        {
            // Falls back to the singular when nothing is selected.
            get => this.SelectedViewItem is not null && this.SelectedViewItem.CanHasMultipleItems ? "Items" : "Item";
        }

        /// <summary>
        /// Selected item properties data.
        /// </summary>
        public ItemPropertiesData SelectedItemProperties
        {
            get => this._selectedItemProperties;
            set
            {
                this.RaiseAndSetIfChanged(ref this._selectedItemProperties, value);
            }
        }

        /// <summary>
        /// Width of the grid.
        /// </summary>
        public int GridWidth
        {
            get => this._gridWidth;
            set
            {
                if (this._gridWidth == value)
                    return;

                int oldGridWidth = this._gridWidth;
                // The new width is shown first; if the main editor rejects it, the old width is
                // restored and raised again, so the combo box snaps back.
                this.RaiseAndSetIfChanged(ref this._gridWidth, value);

                // For example, going from 5 to 3 while the main editor refuses to shrink leaves
                // the value at 5.
                if (!this._mainViewModelCallback.ChangeGridWidth(value))
                    this.RaiseAndSetIfChanged(ref this._gridWidth, oldGridWidth);
            }
        }

        /// <summary>
        /// Height of the grid.
        /// </summary>
        public int GridHeight
        {
            get => this._gridHeight;
            set
            {
                if (this._gridHeight == value)
                    return;

                int oldGridHeight = this._gridHeight;
                this.RaiseAndSetIfChanged(ref this._gridHeight, value);

                if (!this._mainViewModelCallback.ChangeGridHeight(value))
                    this.RaiseAndSetIfChanged(ref this._gridHeight, oldGridHeight);
            }
        }

        /// <summary>
        /// If true the aspect ratio should be kept.
        /// </summary>
        public bool ShouldKeepAspectRatio
        {
            get => this._shouldKeepAspectRatio;
            set
            {
                if (this._shouldKeepAspectRatio == value)
                    return;

                this.RaiseAndSetIfChanged(ref this._shouldKeepAspectRatio, value);
                this._mainViewModelCallback.SetMaintainAspectRatio(value);
            }
        }

        /// <summary>
        /// X position of the selected tile.
        /// </summary>
        public int TileX
        {
            get => this._tileX;
            set
            {
                if (this._tileX == value)
                    return;

                // The main editor may clamp the position; the value it returns replaces what the
                // user entered, e.g. 25 on a narrow grid may come back as the last column.
                this.RaiseAndSetIfChanged(ref this._tileX, value);
                var updatedValue = this._mainViewModelCallback.MoveSelectedTileHorizontal(value);
                if (updatedValue != value)
                    this.RaiseAndSetIfChanged(ref this._tileX, updatedValue);
            }
        }

        /// <summary>
        /// Y position of the selected tile.
        /// </summary>
        public int TileY
        {
            get => this._tileY;
            set
            {
                if (this._tileY == value)
                    return;

                this.RaiseAndSetIfChanged(ref this._tileY, value);
                var updatedValue = this._mainViewModelCallback.MoveSelectedTileVertical(value);
                if (updatedValue != value)
                    this.RaiseAndSetIfChanged(ref this._tileY, updatedValue);
            }
        }

        /// <summary>
        /// Width of the selected tile.
        /// </summary>
        public int TileWidth
        {
            get => this._tileWidth;
            set
            {
                if (this._tileWidth == value)
                    return;

                int oldTileWidth = this._tileWidth;
                this.RaiseAndSetIfChanged(ref this._tileWidth, value);

                // Size is checked together with the current position, so a tile that would run
                // past the grid edge keeps its old width.
                if (!this._mainViewModelCallback.SetSelectedTilePosition(this._tileX, this._tileY, value, this._tileHeight))
                    this.RaiseAndSetIfChanged(ref this._tileWidth, oldTileWidth);
            }
        }

        /// <summary>
        /// Height of the selected tile.
        /// </summary>
        public int TileHeight
        {
            get => this._tileHeight;
            set
            {
                if (this._tileHeight == value)
                    return;

                int oldTileHeight = this._tileHeight;
                this.RaiseAndSetIfChanged(ref this._tileHeight, value);

                if (!this._mainViewModelCallback.SetSelectedTilePosition(this._tileX, this._tileY, this._tileWidth, value))
                    this.RaiseAndSetIfChanged(ref this._tileHeight, oldTileHeight);
            }
        }

        /// <summary>
        /// Executes the select icon command.
        /// </summary>
        /// <param name="param">Not used, can be null.</param>
        public void SelectIcon(object param)
        {
            if (this._externalApp is null)
                return;

            if (this.SelectedViewItem is null)
                return;

            string icon = this.SelectedViewItem.Icon;
            // The dialog works on a copy of the icon; cancelling leaves the item untouched.
            if (!this._externalApp.OpenSelectIconDialog(ref icon))
                return;

            if (this.SelectedViewItem.Icon == icon)
                return;

            this.SelectedViewItem.Icon = icon;
            // The main editor is notified before the right pane is updated, and only when the icon
            // really changed.
            this._mainViewModelCallback.OnItemDataChanged(this.SelectedViewItem);

            this.SelectedItemProperties.Icon = icon;
        }

        /// <summary>
        /// Checks if the select icon command can be executed.
        /// </summary>
        /// <param name="param">Not used, can be null.</param>
        /// <returns>False if the command cannot be executed.</returns>
        public bool CanSelectIcon(object param) => true;

        /// <summary>
        /// Executes the command to add a new item.
        /// </summary>
        /// <param name="param">Not used, can be null.</param>
        public void AddItem(object param)
        {
            if (this._externalApp is null || this.SelectedViewItem is null)
                return;

            ControlPanelItemBase firstItem = this.SelectedViewItem.Items.FirstOrDefault();
            // The first existing item is passed in so the picker can start from it; null when the
            // item is empty.
            ControlPanelItem newItem = this._externalApp.SelectControlPanelItem(firstItem?.ItemId);
            if (newItem is null)
                return;

            // Only one item is kept: the new pick replaces everything the element held before.
            this.SelectedViewItem.Items.Clear();

            ControlPanelItemBase newControlPanelItem = ControlPanelItemHelper.CreateNewControlPanelItem(newItem);
            this.SelectedViewItem.Items.Add(newControlPanelItem);
            this.SelectedViewItem.ItemTitle = this.SelectedViewItem.Item?.Title ?? string.Empty;

            // Assigning an item clears the invalid mark and its red border state.
            this.SelectedViewItem.IsInvalid = false;
            this.RaisePropertyChanged(nameof(this.IsSelectedItemInvalid));

            this.SelectedItemProperties.Title = this.SelectedViewItem.ItemTitle;
            this.SelectedItemProperties.Items = GetItemsString();
        }

        /// <summary>
        /// Checks if the add item command can be executed.
        /// </summary>
        /// <param name="param">Not used, can be null.</param>
        /// <returns>False if the command cannot be executed.</returns>
        [DependsOn(nameof(SelectedViewItem))]
        public bool CanAddItem(object param) => this.SelectedViewItem is not null;

        /// <summary>
        /// Initializes the ViewModel.
        /// </summary>
        /// <param name="controlPanelMode">The mode of the control panel.</param>
        /// <param name="viewItems">The view items from which the view should be created.</param>
        /// <param name="gridWidth">Width of the grid.</param>
        /// <param name="gridHeight">Height of the grid.</param>
        public void Initialize(ControlPanelModeType controlPanelMode, ObservableCollection<ViewItemBase> viewItems, int gridWidth = Parameters.DefaultGridWidth, int gridHeight = Parameters.DefaultGridHeight)
        {
            ControlPanelModeItem selectedControlPanelModeItem = this.ControlPanelModes.FirstOrDefault(m => m.Mode == controlPanelMode);

            if (selectedControlPanelModeItem is not null)
            {
                this.RaiseAndSetIfChanged(ref this._selectedControlPanelMode, selectedControlPanelModeItem, nameof(SelectedControlPanelMode));
                this.RaisePropertyChanged(nameof(ControlPanelMode));
                this.RaisePropertyChanged(nameof(IsTilesModeAndCanvasSelected));
                this.RaisePropertyChanged(nameof(IsTilesModeAndTileSelected));
            }

            // Goes through the properties, so the main editor is asked and may reject the sizes.
            this.GridWidth = gridWidth;
            this.GridHeight = gridHeight;

            this.SelectedViewItem = null;

            // Assigned after the selection reset, so the panel item created here is the one
            // selected.
            this.ViewItems = viewItems;
        }

        /// <summary>
        /// Event handler called if the selected item has changed. Can be the panel, or any id of a view item.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            // deregister the event handler for the title modification
            this.SelectedItemProperties.TitleChanged -= OnItemTitleChanged;

            // create a new selected items data and register the event handler again
            if (this.SelectedViewItem != null)
            {
                this.SelectedItemProperties = new ItemPropertiesData
                {
                    ViewType = this.SelectedViewItem.Type,
                    Items = GetItemsString(),
                    Title = this.SelectedViewItem.Title,
                    Icon = this.SelectedViewItem.Icon
                };
                this.SelectedItemProperties.TitleChanged += OnItemTitleChanged;
            }

            // Called even when the selection is the panel, so the main editor always learns the
            // current selection.
            this._mainViewModelCallback.OnSelectedControlPanelItemChanged(this.SelectedViewItem);
        }

        /// <summary>
        /// Event handler if a title of the item in the right pane has changed.
        /// </summary>
        private void OnItemTitleChanged(object sender, string title)
        {
            if (this.SelectedViewItem != null)
            {
                this.SelectedViewItem.Title = title;
                this._mainViewModelCallback.OnItemDataChanged(this.SelectedViewItem);
            }
        }

        /// <summary>
        /// Gets a string which represents the items of the selected item.
        /// </summary>
        /// <returns>The string of the items of the selected item.</returns>
        private string GetItemsString()
        {
            if (this.SelectedViewItem is null)
                return string.Empty;

            string result = string.Empty;
            foreach (var item in this.SelectedViewItem.Items)
            {
                // Titles are joined with "; ", e.g. "A; B"; an empty list gives an empty string.
                // An empty title does not start the separator, so a leading empty title is dropped
                // without a "; ".
                if (!string.IsNullOrEmpty(result))
                    result += "; ";
                result += item.Title;
            }

            return result;
        }

        /// <summary>
        /// Event handler if the content of the items collection of the selected view item changes.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Redraws the selected element whenever its item list changes, for example after
            // AddItem replaces it.
            SelectedViewItem?.UpdateView();
        }

        /// <summary>
        /// Event handler if the IsInvalid property changed.
        /// </summary>
        private void OnSelectedViewItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewItemBase.IsInvalid))
                this.RaisePropertyChanged(nameof(IsSelectedItemInvalid));
        }
    }
}

/*
 * Keeps the editing state of a grid of tiles that are laid out in whole cells. It turns the canvas
 * size and grid size into pixel cell sizes and offsets. It tracks a primary selected tile and,
 * through each tile's IsSelected flag, a wider multi-selection. It adds, removes, moves, swaps and
 * resizes tiles, and the move and resize methods refuse overlaps. Changes to the tile list happen
 * under lock(ViewItems), set the read-once IsTilesChanged flag and notify the main view model
 * through its callback. A polling thread started in the constructor writes item values into the
 * tiles under the same lock while Tiles mode is active, until Dispose stops it.
 */
using Avalonia;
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
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ControlPanels.Managed;

namespace ControlPanelEditor.ViewModels
{
    /// <summary>
    /// The code treats a tile as covering columns X to X+TileWidth and rows Y to Y+TileHeight, with
    /// the right and bottom edges exclusive; the clip widths and overlap tests rely on this. The
    /// polling thread is a foreground thread and keeps looping until Dispose signals it.
    /// </summary>
    public class TilesEditorViewModel : ItemsEditorViewModelBase, IDisposable
    {
        /// <summary>
        /// Uniform margin of half a tile border, built from TileViewItem's constant for the view.
        /// </summary>
        public static readonly Thickness TilesGridOffset = new Thickness(TileViewItem.BorderHalfThicknessSize);

        /// <summary>
        /// Uniform margin of half a resize handle, built from TileViewItem's constant.
        /// </summary>
        public static readonly Thickness TilesOffset = new Thickness(TileViewItem.ResizeRectHalfSize);

        /// <summary>
        /// Token passed to the grid-shrink confirmation prompts; Dispose cancels it after the
        /// polling thread has stopped.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Runs ItemsValuesUpdateFunc; it is created and started in the constructor and joined in
        /// Dispose.
        /// </summary>
        private readonly Thread _itemsValuesUpdateThread;

        /// <summary>
        /// Manual-reset event that the polling loop waits on between passes; once Dispose sets it,
        /// every later wait returns at once and the loop ends.
        /// </summary>
        private readonly EventWaitHandle _terminationEvent;

        /// <summary>
        /// May be null: the polling thread then exits at once, AddTile does nothing, and shrinking
        /// the grid skips the confirmation prompt.
        /// </summary>
        private readonly IExternalApp _externalApp;

        private readonly IMainViewModelCallback _mainViewModelCallback;

        /// <summary>
        /// Grid size in cells. Changing it does not update tile geometry by itself, so the methods
        /// that change it call RefreshTiles afterwards.
        /// </summary>
        private int _gridWidth = Parameters.DefaultGridWidth;

        private int _gridHeight = Parameters.DefaultGridHeight;

        /// <summary>
        /// The canvas starts at 1x1 pixels so that cell sizes are defined before the view reports
        /// its real size.
        /// </summary>
        private double _canvasWidth = 1;

        private double _canvasHeight = 1;

        /// <summary>
        /// Primary selection; during multi-selection other tiles can also carry IsSelected.
        /// </summary>
        private TileViewItem _selectedTile;

        private bool _shouldKeepAspectRatio = true;

        /// <summary>
        /// Rectangle shown while the user marks free cells for a new tile. It is never in
        /// ViewItems, so the overlap and free-cell checks ignore it.
        /// </summary>
        private TileViewItem _selectionTile;

        private bool _isSelectionVisible;

        private bool _isCanvasSelected;

        /// <summary>
        /// Backing field of the read-once IsTilesChanged flag.
        /// </summary>
        private bool _isTilesChanged;

        private string _tileBorder = "#808080"; // Gray

        private string _tilesSelectionBorder = "#1C5D79"; // Dark Cyan

        private string _tilesSelectionBackground = "#C0D9F1E1"; // Cyan with 75% alpha

        private string _tilesResizeRectBackground = "#FD1589"; // Deep Pink

        /// <summary>
        /// Seconds between polling passes.
        /// </summary>
        private const int ItemsValuesUpdateTimeout = 5;

        /// <summary>
        /// Replaces the alpha of reported colors that are fully opaque or fully transparent; 0x33
        /// is 51 of 255.
        /// </summary>
        private const byte ItemBackgroundAlpha = 0x33;

        /// <summary>
        /// Identifier passed with the grid-shrink confirmation prompt, shared by the width change
        /// and the height change.
        /// </summary>
        private const string RemoveItemsQuestionId = "FBB2DBA0-DA79-4E6D-B9A8-B050025D5C79";

        public TilesEditorViewModel(IExternalApp externalApp, IMainViewModelCallback mainViewModelCallback, IIconLoader iconLoader)
        {
            _externalApp = externalApp;
            _mainViewModelCallback = mainViewModelCallback;
            IconLoader = iconLoader;
            IsCanvasSelected = true;
            // The selection tile starts at cell (0,0) with zero size and takes the cell size
            // derived from the initial 1x1 canvas. RefreshTiles keeps its geometry in step
            // afterwards.
            _selectionTile = new TileViewItem(ViewItemType.Generic, string.Empty, new ObservableCollection<ControlPanelItemBase>(), string.Empty, iconLoader, 0, 0, 0, 0, CellWidth, CellHeight, OffsetX, OffsetY, false);
            // Both icons are loaded by key through the injected loader and converted once for the
            // view.
            RemoveTileIcon = ImageHelper.ConvertToAvaloniaImage(IconLoader.LoadIcon("_42"));
            AddTileIcon = ImageHelper.ConvertToAvaloniaImage(IconLoader.LoadIcon("_41"));
            _terminationEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            _itemsValuesUpdateThread = new Thread(ItemsValuesUpdateFunc);
            // The thread is started last, so every field it reads, including the callback and the
            // termination event, is already assigned.
            _itemsValuesUpdateThread.Start();
        }

        public void Dispose()
        {
            // The order matters. Setting the event makes the loop's wait return true. Join then
            // blocks until the current pass finishes, and that pass may be waiting on
            // lock(ViewItems). Only after that is the event disposed, because the thread waits on
            // it until it exits.
            _terminationEvent.Set();
            _itemsValuesUpdateThread.Join();
            _terminationEvent.Dispose();
            // Cancels the token that ChangeGridWidth and ChangeGridHeight pass to
            // ShowConfirmation.
            _cancellationTokenSource.Cancel();
        }

        public IIconLoader IconLoader { get; }

        /// <summary>
        /// Raises change notification only; the tiles pick up the new grid through a later
        /// RefreshTiles.
        /// </summary>
        public int GridWidth
        {
            get => _gridWidth;

            set => this.RaiseAndSetIfChanged(ref _gridWidth, value);
        }

        public int GridHeight
        {
            get => _gridHeight;

            set => this.RaiseAndSetIfChanged(ref _gridHeight, value);
        }

        /// <summary>
        /// Set by the view with the canvas pixel size. A difference below 1e-8 counts as no change.
        /// No property-change event is raised: the new size reaches the tiles only through
        /// RefreshTiles.
        /// </summary>
        public double CanvasWidth
        {
            get => _canvasWidth;

            set
            {
                if (Math.Abs(_canvasWidth - value) < 1e-8)
                {
                    return;
                }

                _canvasWidth = value;
                RefreshTiles();
            }
        }

        /// <summary>
        /// Vertical counterpart of CanvasWidth, with the same tolerance and refresh.
        /// </summary>
        public double CanvasHeight
        {
            get => _canvasHeight;

            set
            {
                if (Math.Abs(_canvasHeight - value) < 1e-8)
                {
                    return;
                }

                _canvasHeight = value;
                RefreshTiles();
            }
        }

        public TileViewItem SelectionTile
        {
            get => _selectionTile;

            set => this.RaiseAndSetIfChanged(ref _selectionTile, value);
        }

        public bool IsSelectionVisible
        {
            get => _isSelectionVisible;

            set => this.RaiseAndSetIfChanged(ref _isSelectionVisible, value);
        }

        /// <summary>
        /// The early return keeps RefreshTiles from running when nothing changed. Otherwise the
        /// cells switch between square and stretched, and every tile is laid out again.
        /// </summary>
        public bool ShouldKeepAspectRatio
        {
            get => _shouldKeepAspectRatio;

            set
            {
                if (_shouldKeepAspectRatio == value)
                {
                    return;
                }

                this.RaiseAndSetIfChanged(ref _shouldKeepAspectRatio, value);
                RefreshTiles();
            }
        }

        /// <summary>
        /// When the aspect ratio is kept, both cell sizes are the smaller of the two fits,
        /// truncated to an int and at least 1. For example, an 800x600 canvas with an 8x4 grid
        /// gives min(100, 150) = 100 for both. Without the aspect ratio, each axis fits on its own,
        /// giving cells 100 wide and 150 high, and no lower bound of 1 applies.
        /// </summary>
        public int CellWidth
        {
            get
            {
                if (!ShouldKeepAspectRatio)
                {
                    return (int)(CanvasWidth / GridWidth);
                }

                return (int)Math.Max(Math.Min(CanvasWidth / GridWidth, CanvasHeight / GridHeight), 1);
            }
        }

        public int CellHeight
        {
            get
            {
                if (!ShouldKeepAspectRatio)
                {
                    return (int)(CanvasHeight / GridHeight);
                }

                return (int)Math.Max(Math.Min(CanvasWidth / GridWidth, CanvasHeight / GridHeight), 1);
            }
        }

        /// <summary>
        /// Centers the grid by splitting the leftover pixels in half. With the 800x600 canvas, 8x4
        /// grid and square 100-pixel cells, OffsetX is (800 - 800) / 2 = 0 and OffsetY is (600 -
        /// 400) / 2 = 100.
        /// </summary>
        public int OffsetX => (int)((CanvasWidth - (GridWidth * CellWidth)) / 2.0);

        public int OffsetY => (int)((CanvasHeight - (GridHeight * CellHeight)) / 2.0);

        public bool IsCanvasSelected
        {
            get => _isCanvasSelected;

            set => this.RaiseAndSetIfChanged(ref _isCanvasSelected, value);
        }

        //
        // Any method that call IsTilesChanged eventually should make this value to be true
        // Do not set this value to true where the tiles aren't changed actually!
        //
        public bool IsTilesChanged
        {
            // Reading the flag consumes it. The first read after a change returns true and clears
            // the flag, so a second read returns false until another change sets it again. Only
            // one reader sees each change.
            get
            {
                if (_isTilesChanged)
                {
                    _isTilesChanged = false;
                    return true;
                }

                return false;
            }

            private set => _isTilesChanged = value;
        }

        /// <summary>
        /// Only the primary tile gets CanResize. The main view model is told about every real
        /// change of the primary tile.
        /// </summary>
        public TileViewItem SelectedTile
        {
            get => _selectedTile;

            set
            {
                // Every assignment, even one of the current value, first clears IsSelected on all
                // tiles except the current primary, which ends any multi-selection. Callers that
                // need several tiles selected set IsSelected again afterwards, as AddTile and
                // SwitchToAnotherSelectedTile do.
                foreach (var item in ViewItems.OfType<TileViewItem>())
                {
                    if (item != _selectedTile)
                    {
                        item.IsSelected = false;
                    }
                }

                // Returning here still leaves the multi-selection cleared by the loop above.
                if (_selectedTile == value)
                {
                    return;
                }

                // The old primary loses both its selection and its resize handles before the field
                // changes.
                if (_selectedTile != null)
                {
                    _selectedTile.IsSelected = false;
                    _selectedTile.CanResize = false;
                }

                this.RaiseAndSetIfChanged(ref _selectedTile, value);
                if (_selectedTile != null)
                {
                    _selectedTile.IsSelected = true;
                    _selectedTile.CanResize = true;
                }

                _mainViewModelCallback.OnSelectedTileChanged(SelectedTile);
            }
        }

        public string TileBorder
        {
            get => _tileBorder;

            set => this.RaiseAndSetIfChanged(ref _tileBorder, value);
        }

        public string TilesSelectionBackground
        {
            get => _tilesSelectionBackground;

            set => this.RaiseAndSetIfChanged(ref _tilesSelectionBackground, value);
        }

        public string TilesSelectionBorder
        {
            get => _tilesSelectionBorder;

            set => this.RaiseAndSetIfChanged(ref _tilesSelectionBorder, value);
        }

        public string TilesResizeRectBackground
        {
            get => _tilesResizeRectBackground;

            set => this.RaiseAndSetIfChanged(ref _tilesResizeRectBackground, value);
        }

        public IImage RemoveTileIcon { get; }

        public IImage AddTileIcon { get; }

        /// <summary>
        /// Syncs the grid with a list of view items matched by Equals. Matching tiles take the
        /// list's icon and title, tiles with no match are removed, and the grid grows if needed.
        /// Unmatched list items become 1x1 tiles in the first free cells, in row-major order.
        /// Existing tiles keep their positions and sizes.
        /// </summary>
        public void InitializeFromItems(IReadOnlyList<ViewItemBase> listViewItems)
        {
            var viewItemsToRemove = new List<ViewItemBase>();
            // Matching is a nested scan, so the cost grows with the number of tiles times the
            // number of list items.
            foreach (var viewItem in ViewItems)
            {
                var isViewItemExists = false;
                foreach (var listViewItem in listViewItems)
                {
                    if (viewItem.Equals(listViewItem))
                    {
                        // Add icon and title to the existing tile
                        viewItem.Icon = listViewItem.Icon;
                        viewItem.Title = listViewItem.Title;
                        isViewItemExists = true;
                        break;
                    }
                }

                if (!isViewItemExists)
                {
                    viewItemsToRemove.Add(viewItem);
                }
            }

            // Removal is locked because the polling thread enumerates ViewItems under the same
            // lock.
            lock (ViewItems)
            {
                // Remove tiles that is not in the list anymore
                ViewItems.Remove(viewItemsToRemove);
            }

            // Calculate occupied grid cells
            var occupiedTilesCellCount = 0;
            // Sum of tile areas; for example, a 2x3 tile adds 6.
            foreach (var item in ViewItems.OfType<TileViewItem>())
            {
                occupiedTilesCellCount += item.TileWidth * item.TileHeight;
            }

            // Find out which list items are not in the tiles grid
            var listViewItemsNotInTilesGrid = new List<ViewItemBase>();
            // This pass runs against the already pruned ViewItems, so it collects only list items
            // that have no tile.
            foreach (var listViewItem in listViewItems)
            {
                bool isListViewItemExists = false;
                foreach (var viewItem in ViewItems)
                {
                    if (viewItem.Equals(listViewItem))
                    {
                        isListViewItemExists = true;
                        break;
                    }
                }

                if (!isListViewItemExists)
                {
                    listViewItemsNotInTilesGrid.Add(listViewItem);
                }
            }

            // Calculate new grid size
            var newGridWidth = GridWidth;
            var newGridHeight = GridHeight;
            var freeTileCells = (newGridWidth * newGridHeight) - occupiedTilesCellCount;
            var counter = 0;

            // Grows the grid one cell at a time until the free cells cover the new items or both
            // maxima are reached. For example, a 4x4 grid with 14 occupied cells and 5 new items
            // has 2 free cells. The first step widens it to 5x4, giving 20 - 14 = 6 free cells,
            // and the loop stops.
            while (freeTileCells < listViewItemsNotInTilesGrid.Count)
            {
                // Even counter values widen the grid and odd ones make it taller. When one axis is
                // at its maximum, the other grows instead.
                if ((counter++) % 2 == 0)
                {
                    // Increase grid width first
                    if (newGridWidth < Parameters.MaxTilesGridWidth)
                    {
                        newGridWidth++;
                    }
                    else if (newGridHeight < Parameters.MaxTilesGridHeight)
                    {
                        // If grid width is maximum, increase grid height
                        newGridHeight++;
                    }
                    else
                    {
                        // If grid width and height are maximum, we can't increase grid size anymore
                        break;
                    }
                }
                else
                {
                    // Increase grid height first
                    if (newGridHeight < Parameters.MaxTilesGridHeight)
                    {
                        newGridHeight++;
                    }
                    else if (newGridWidth < Parameters.MaxTilesGridWidth)
                    {
                        // If grid height is maximum, increase grid width
                        newGridWidth++;
                    }
                    else
                    {
                        // If grid width and height are maximum, we can't increase grid size anymore
                        break;
                    }
                }

                if (newGridWidth > Parameters.MaxTilesGridWidth && newGridHeight > Parameters.MaxTilesGridHeight)
                {
                    break;
                }

                freeTileCells = (newGridWidth * newGridHeight) - occupiedTilesCellCount;
            }

            // The size is applied only if it grew. RefreshTiles pushes the new cell size into the
            // existing tiles before the main view model is told.
            if (GridWidth != newGridWidth || GridHeight != newGridHeight)
            {
                GridWidth = newGridWidth;
                GridHeight = newGridHeight;
                RefreshTiles();
                _mainViewModelCallback.OnGridSizeChanged(GridWidth, GridHeight);
            }

            // Create new tiles for the tile grid
            if (listViewItemsNotInTilesGrid.Count > 0)
            {
                // The placement cursor starts at (0,0) and only moves forward. This matters
                // because the new tiles are not in ViewItems yet, so IsTilesGridCellFree cannot
                // see them.
                var tileCellX = 0;
                var tileCellY = 0;
                var newTiles = new List<TileViewItem>();
                foreach (var listViewItem in listViewItemsNotInTilesGrid)
                {
                    // When no free cell is left, the remaining list items get no tile.
                    if (!FindTilesGridFreeCell(ref tileCellX, ref tileCellY))
                    {
                        break;
                    }

                    // New tiles are 1x1 and take the current cell size and offsets; ItemTitle and
                    // IsInvalid come from the list item.
                    var tileViewItem = new TileViewItem(listViewItem.Type, listViewItem.Title, listViewItem.Items, listViewItem.Icon, listViewItem.IconLoader, tileCellX, tileCellY, 1, 1, CellWidth, CellHeight, OffsetX, OffsetY, false)
                    {
                        ItemTitle = listViewItem.ItemTitle,
                        IsInvalid = listViewItem.IsInvalid
                    };
                    newTiles.Add(tileViewItem);
                    // Stepping past the placed cell is required; otherwise FindTilesGridFreeCell
                    // would return the same cell for the next item. The loop ends after the last
                    // grid cell.
                    if (!GetNextTilesGridCell(ref tileCellX, ref tileCellY))
                    {
                        break;
                    }
                }

                // Update new tile background with color
                ApplyViewItemsColors(newTiles);

                // Add new tiles to tile grid
                lock (ViewItems)
                {
                    ViewItems.Add(newTiles);
                }
            }
        }

        /// <summary>
        /// Replaces all content with the given tiles, coloring them first. Unlike
        /// InitializeFromItems, it keeps no existing tile, changes no grid size and raises no
        /// callback.
        /// </summary>
        public void Initialize(IReadOnlyList<ViewItemBase> tiles)
        {
            ApplyViewItemsColors(tiles);
            lock (ViewItems)
            {
                ViewItems.Clear();
                ViewItems.Add(tiles);
            }
        }

        /// <summary>
        /// Command handler that adds a Generic tile over the current selection rectangle.
        /// </summary>
        public void AddGenericTile(object param)
        {
            AddTile(ViewItemType.Generic);
        }

        /// <summary>
        /// Avalonia's DependsOn makes the binding query this method again when IsSelectionVisible
        /// changes, so the command is enabled only while a selection rectangle is shown.
        /// </summary>
        [DependsOn(nameof(IsSelectionVisible))]
        public bool CanAddGenericTile(object param)
        {
            return IsSelectionVisible;
        }

        public void RemoveTile(object param)
        {
            RemoveSelectedTiles();
        }

        /// <summary>
        /// Queried again when SelectedTile changes; removal needs a primary tile.
        /// </summary>
        [DependsOn(nameof(SelectedTile))]
        public bool CanRemoveTile(object param)
        {
            return SelectedTile != null;
        }

        /// <summary>
        /// Switches the main view model to View mode. The polling thread works only while the mode
        /// is Tiles, so this also pauses value updates.
        /// </summary>
        public void ToggleViewMode(object param)
        {
            _mainViewModelCallback.CurrentMode = ControlPanelModeType.View;
        }

        public bool CanToggleViewMode(object param)
        {
            return true;
        }

        /// <summary>
        /// When a selection rectangle exists, drops the tile selection and with it any
        /// multi-selection; otherwise does nothing.
        /// </summary>
        public void InitializeTileAdding()
        {
            if (!IsSelectionVisible)
            {
                return;
            }

            SelectedTile = null;
        }

        /// <summary>
        /// If the user declines, returns false and leaves the tiles as they were. Otherwise it
        /// deletes tiles lying wholly right of the new edge and replaces tiles that cross the edge
        /// with narrower copies. It then updates the grid, the tiles and the main view model.
        /// </summary>
        public bool ChangeGridWidth(int newGridWidth)
        {
            var tilesToRemove = new List<TileViewItem>();
            var tilesToAddOrUpdate = new List<TileViewItem>();
            bool shouldWarnUser = false;
            TileViewItem clippedSelectedTile = null;
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                // A Left at or past the new width means the tile has no column left inside the
                // grid.
                if (tile.Bounds.Left >= newGridWidth)
                {
                    tilesToRemove.Add(tile);
                    if (SelectedTile == tile)
                    {
                        // Clearing the selection is applied before the confirmation. If the user
                        // declines, the grid size stays the same but the selection has already
                        // been cleared.
                        SelectedTile = null;
                    }

                    shouldWarnUser = true;
                }
                else if (tile.Bounds.Right > newGridWidth)
                {
                    // A crossing tile is replaced rather than resized. The copy keeps X and gets
                    // width newGridWidth - X, so a tile at X=3 with width 4 and a new grid width
                    // of 5 gets width 2. Clipping alone never triggers the prompt.
                    tilesToRemove.Add(tile);
                    var newTile = new TileViewItem(tile.Type, tile.Title, tile.Items, tile.Icon, tile.IconLoader, tile.X, tile.Y, newGridWidth - tile.X, tile.TileHeight, tile.CellWidth, tile.CellHeight, tile.OffsetX, tile.OffsetY, false)
                    {
                        ItemTitle = tile.ItemTitle,
                        IsInvalid = tile.IsInvalid
                    };
                    tilesToAddOrUpdate.Add(newTile);
                    if (SelectedTile == tile)
                    {
                        // The replacement is remembered so the primary selection can move to it
                        // once the change goes ahead.
                        clippedSelectedTile = newTile;
                    }
                }
            }

            // The prompt appears only when some tile would be deleted. With no external app, the
            // change goes ahead without asking.
            if (shouldWarnUser && _externalApp != null && !_externalApp.ShowConfirmation(Resources.STR_TilesEditorViewModel_GridSizeChange_Question, Resources.STR_TilesEditorViewModel_GridSizeChange_Info, Resources.STR_TilesEditorViewModel_GridSizeChange_Caption, MessageBoxIcon.Question, RemoveItemsQuestionId, _cancellationTokenSource.Token))
            {
                return false;
            }

            // The width is committed only after the prompt.
            GridWidth = newGridWidth;
            if (clippedSelectedTile != null)
            {
                // Pointing the selection at the clipped copy before the original is removed keeps
                // the primary selection on the same logical tile.
                SelectedTile = clippedSelectedTile;
            }

            // Update tile background with color
            ApplyViewItemsColors(tilesToAddOrUpdate);

            // Swapping originals for copies under the lock keeps the polling thread from
            // enumerating a half-updated list.
            lock (ViewItems)
            {
                foreach (var tileToRemove in tilesToRemove)
                {
                    ViewItems.Remove(tileToRemove);
                }

                foreach (var tileToAddOrUpdate in tilesToAddOrUpdate)
                {
                    ViewItems.Add(tileToAddOrUpdate);
                }
            }

            // IsTilesChanged should be true only when something is changed actually (some of the tiles are updated or added)
            IsTilesChanged = true;
            _mainViewModelCallback.OnTilesViewItemsChanged();
            // Pushes the cell size for the new width into every tile, including the copies just
            // added.
            RefreshTiles();
            // Hides any selection rectangle left from before the resize.
            IsSelectionVisible = false;
            return true;
        }

        /// <summary>
        /// Works like ChangeGridWidth but for rows. After confirmation it deletes tiles whose top
        /// is at or below the new height. Tiles crossing that edge get height newGridHeight - Y, so
        /// a tile at Y=1 with height 3 and a new height of 2 gets height 1.
        /// </summary>
        public bool ChangeGridHeight(int newGridHeight)
        {
            var tilesToRemove = new List<TileViewItem>();
            var tilesToAddOrUpdate = new List<TileViewItem>();
            bool shouldWarnUser = false;
            TileViewItem clippedSelectedTile = null;
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                if (tile.Bounds.Top >= newGridHeight)
                {
                    tilesToRemove.Add(tile);
                    if (SelectedTile == tile)
                    {
                        SelectedTile = null;
                    }

                    shouldWarnUser = true;
                }
                else if (tile.Bounds.Bottom > newGridHeight)
                {
                    tilesToRemove.Add(tile);
                    var newTile = new TileViewItem(tile.Type, tile.Title, tile.Items, tile.Icon, tile.IconLoader, tile.X, tile.Y, tile.TileWidth, newGridHeight - tile.Y, tile.CellWidth, tile.CellHeight, tile.OffsetX, tile.OffsetY, false)
                    {
                        ItemTitle = tile.ItemTitle,
                        IsInvalid = tile.IsInvalid
                    };
                    tilesToAddOrUpdate.Add(newTile);
                    if (SelectedTile == tile)
                    {
                        clippedSelectedTile = newTile;
                    }
                }
            }

            if (shouldWarnUser && _externalApp != null && !_externalApp.ShowConfirmation(Resources.STR_TilesEditorViewModel_GridSizeChange_Question, Resources.STR_TilesEditorViewModel_GridSizeChange_Info, Resources.STR_TilesEditorViewModel_GridSizeChange_Caption, MessageBoxIcon.Question, RemoveItemsQuestionId, _cancellationTokenSource.Token))
            {
                return false;
            }

            GridHeight = newGridHeight;
            if (clippedSelectedTile != null)
            {
                SelectedTile = clippedSelectedTile;
            }

            // Update tile background with color
            ApplyViewItemsColors(tilesToAddOrUpdate);

            lock (ViewItems)
            {
                foreach (var tileToRemove in tilesToRemove)
                {
                    ViewItems.Remove(tileToRemove);
                }

                foreach (var tileToAddOrUpdate in tilesToAddOrUpdate)
                {
                    ViewItems.Add(tileToAddOrUpdate);
                }
            }

            // IsTilesChanged should be true only when something is changed actually (some of the tiles are updated or added)
            IsTilesChanged = true;
            _mainViewModelCallback.OnTilesViewItemsChanged();
            RefreshTiles();
            IsSelectionVisible = false;
            return true;
        }

        /// <summary>
        /// Receives the drag's start cell and current cell in either order. Both ends are inclusive
        /// and become a Rect with exclusive ends. For example, start (3,2) and end (1,4) become
        /// columns 1 to 3 and rows 2 to 4, giving X=1, Y=2, width 3 and height 3.
        /// </summary>
        public void UpdateSelectionTile(int startTileX, int startTileY, int endTileX, int endTileY)
        {
            if (startTileX > endTileX)
            {
                (startTileX, endTileX) = (endTileX, startTileX);
            }

            if (startTileY > endTileY)
            {
                (startTileY, endTileY) = (endTileY, startTileY);
            }

            // Correct selection coordinates to be inside grid
            if (startTileX < 0)
            {
                startTileX = 0;
            }

            if (startTileY < 0)
            {
                startTileY = 0;
            }

            // The far ends are clamped to the last column and row, just as the near ends are
            // clamped to zero above.
            if (endTileX >= GridWidth)
            {
                endTileX = GridWidth - 1;
            }

            if (endTileY >= GridHeight)
            {
                endTileY = GridHeight - 1;
            }

            var selectionRect = new Rect(new Point(startTileX, startTileY), new Point(endTileX + 1, endTileY + 1));

            if (!IsSelectionVisible)
            {
                // It's initial position of the selection. Check only if it's valid
                SelectionTile.UpdatePosition((int)selectionRect.X, (int)selectionRect.Y, (int)selectionRect.Width, (int)selectionRect.Height);
                IsSelectionVisible = true;
            }
            else if (!CheckRectIntersectionWithTiles(selectionRect))
            {
                // Square selection rectangle is possible. Apply it
                SelectionTile.UpdatePosition((int)selectionRect.X, (int)selectionRect.Y, (int)selectionRect.Width, (int)selectionRect.Height);
            }
            else
            {
                // Combine selection and try to resize the selection rectangle just by X direction
                var currentSelectionRect = new Rect(SelectionTile.X, SelectionTile.Y, SelectionTile.TileWidth, SelectionTile.TileHeight);
                // This fallback keeps the rows the rectangle already has and tries only the new
                // column span. A drag can therefore keep extending sideways when the new rows are
                // blocked by a tile.
                selectionRect = new Rect(new Point(startTileX, currentSelectionRect.Top), new Point(endTileX + 1, currentSelectionRect.Bottom));
                if (!CheckRectIntersectionWithTiles(selectionRect))
                {
                    // Resized selection rectangle is possible by X direction
                    SelectionTile.UpdatePosition((int)selectionRect.X, (int)selectionRect.Y, (int)selectionRect.Width, (int)selectionRect.Height);
                }
                else
                {
                    // Combine selection and try to resize the selection rectangle just by Y direction
                    selectionRect = new Rect(new Point(currentSelectionRect.Left, startTileY), new Point(currentSelectionRect.Right, endTileY + 1));
                    // If the row-only change also overlaps, the rectangle stays as it was for this
                    // drag step.
                    if (!CheckRectIntersectionWithTiles(selectionRect))
                    {
                        // Resized selection rectangle is possible by Y direction
                        SelectionTile.UpdatePosition((int)selectionRect.X, (int)selectionRect.Y, (int)selectionRect.Width, (int)selectionRect.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests a cell against the tiles' half-open bounds. Without multi-select, a hit makes
        /// that tile the only selection, and a miss clears the selection and returns false. With
        /// multi-select, a hit toggles the tile's IsSelected, or makes it primary if there is none.
        /// A miss keeps everything and returns whether a primary tile remains.
        /// </summary>
        public bool SelectTile(int x, int y, bool isMultipleSelect)
        {
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                if (tile.Bounds.Left <= x && x < tile.Bounds.Right && tile.Bounds.Top <= y && y < tile.Bounds.Bottom)
                {
                    // Point was inside tile. Select it...
                    if (isMultipleSelect)
                    {
                        if (SelectedTile == null)
                        {
                            SelectedTile = tile;
                        }
                        else
                        {
                            // Toggling a tile other than the primary only flips its flag; the
                            // primary selection stays.
                            tile.IsSelected = !tile.IsSelected;
                            if (tile == SelectedTile && !tile.IsSelected)
                            {
                                // Current tile was unselected. Find another selected tile...
                                SwitchToAnotherSelectedTile();
                            }
                        }
                    }
                    else
                    {
                        SelectedTile = tile;
                    }

                    return true;
                }
            }

            // Point not inside tile. Unselect any selected tile...
            if (!isMultipleSelect)
            {
                SelectedTile = null;
                return false;
            }

            return SelectedTile != null;
        }

        /// <summary>
        /// Moves and resizes the primary tile through SetTilePosition; returns false when nothing
        /// is selected or the new place is rejected.
        /// </summary>
        public bool SetSelectedTilePosition(int x, int y, int w, int h)
        {
            if (SelectedTile == null)
            {
                return false;
            }

            return SetTilePosition(SelectedTile, x, y, w, h);
        }

        /// <summary>
        /// Keeps the tile's row and size and changes only the column.
        /// </summary>
        public bool SetSelectedTileX(int x)
        {
            if (SelectedTile == null)
            {
                return false;
            }

            return SetTilePosition(SelectedTile, x, SelectedTile.Y, SelectedTile.TileWidth, SelectedTile.TileHeight);
        }

        /// <summary>
        /// Keeps the tile's column and size and changes only the row.
        /// </summary>
        public bool SetSelectedTileY(int y)
        {
            if (SelectedTile == null)
            {
                return false;
            }

            return SetTilePosition(SelectedTile, SelectedTile.X, y, SelectedTile.TileWidth, SelectedTile.TileHeight);
        }

        /// <summary>
        /// Moves the primary tile to column value, or to the nearest column past it where it fits,
        /// and returns the column it ends on. A same-size tile lying exactly on the target is
        /// swapped; any other blocking tile makes the search step on. For example, a 1-wide tile at
        /// X=1 asked for X=2, where a 2-wide tile covers columns 2 and 3, is blocked at 2 and 3 and
        /// lands at 4. Running off the grid returns the current X unchanged. With no selection,
        /// value comes back as given.
        /// </summary>
        public int MoveSelectedTileHorizontal(int value)
        {
            if (SelectedTile == null)
            {
                return value;
            }

            var xIncrement = value > SelectedTile.X ? 1 : -1;
            var tileX = value;

            for (; ; )
            {
                if (tileX < 0 || tileX + SelectedTile.TileWidth > GridWidth)
                {
                    return SelectedTile.X;
                }

                TileViewItem tileToSwap = null;
                foreach (var item in ViewItems.OfType<TileViewItem>())
                {
                    // Only the first overlapping tile found is examined for a swap.
                    if (item != SelectedTile && item.Bounds.Left < tileX + SelectedTile.TileWidth && item.Bounds.Right > tileX && item.Bounds.Top < SelectedTile.Y + SelectedTile.TileHeight && item.Bounds.Bottom > SelectedTile.Y)
                    {
                        tileToSwap = item;
                        break;
                    }
                }

                if (tileToSwap == null)
                {
                    // Unlike SetTilePosition, this raises no OnDataChanged or selected-tile
                    // callback; only IsTilesChanged records the move.
                    SelectedTile.UpdatePosition(tileX, SelectedTile.Y, SelectedTile.TileWidth, SelectedTile.TileHeight);
                    IsTilesChanged = true;
                    return tileX;
                }
                else if (tileToSwap.X == tileX && tileToSwap.Y == SelectedTile.Y && tileToSwap.TileWidth == SelectedTile.TileWidth && tileToSwap.TileHeight == SelectedTile.TileHeight)
                {
                    // Only can swap two in case of they have the same size
                    tileToSwap.UpdatePosition(SelectedTile.X, SelectedTile.Y, SelectedTile.TileWidth, SelectedTile.TileHeight);
                    SelectedTile.UpdatePosition(tileX, SelectedTile.Y, SelectedTile.TileWidth, SelectedTile.TileHeight);
                    IsTilesChanged = true;
                    return tileX;
                }

                tileX += xIncrement;
            }
        }

        /// <summary>
        /// Vertical counterpart of MoveSelectedTileHorizontal. It steps row by row from value in
        /// the direction of travel, swaps with a same-size tile lying exactly on the target, and
        /// returns the row it ends on. It returns the unchanged Y when it runs off the grid.
        /// </summary>
        public int MoveSelectedTileVertical(int value)
        {
            if (SelectedTile == null)
            {
                return value;
            }

            var yIncrement = value > SelectedTile.Y ? 1 : -1;
            var tileY = value;

            for (; ; )
            {
                if (tileY < 0 || tileY + SelectedTile.TileHeight > GridHeight)
                {
                    return SelectedTile.Y;
                }

                TileViewItem tileToSwap = null;
                foreach (var item in ViewItems.OfType<TileViewItem>())
                {
                    if (item != SelectedTile && item.Bounds.Left < SelectedTile.X + SelectedTile.TileWidth && item.Bounds.Right > SelectedTile.X && item.Bounds.Top < tileY + SelectedTile.TileHeight && item.Bounds.Bottom > tileY)
                    {
                        tileToSwap = item;
                        break;
                    }
                }

                if (tileToSwap == null)
                {
                    SelectedTile.UpdatePosition(SelectedTile.X, tileY, SelectedTile.TileWidth, SelectedTile.TileHeight);
                    IsTilesChanged = true;
                    return tileY;
                }
                else if (tileToSwap.X == SelectedTile.X && tileToSwap.Y == tileY && tileToSwap.TileWidth == SelectedTile.TileWidth && tileToSwap.TileHeight == SelectedTile.TileHeight)
                {
                    // Only can swap two in case of they have the same size
                    tileToSwap.UpdatePosition(SelectedTile.X, SelectedTile.Y, SelectedTile.TileWidth, SelectedTile.TileHeight);
                    SelectedTile.UpdatePosition(SelectedTile.X, tileY, SelectedTile.TileWidth, SelectedTile.TileHeight);
                    IsTilesChanged = true;
                    return tileY;
                }

                tileY += yIncrement;
            }
        }

        /// <summary>
        /// Selects by comparing with ==; a view item that is not one of the tiles clears the
        /// selection.
        /// </summary>
        public override void SetSelectedViewItem(ViewItemBase selectedViewItem)
        {
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                if (tile == selectedViewItem)
                {
                    SelectedTile = tile;
                    return;
                }
            }

            SelectedTile = null;
        }

        public override void RemoveSelectedViewItems()
        {
            RemoveSelectedTiles();
        }

        /// <summary>
        /// Matches with Equals, as InitializeFromItems does, and copies the title and icon into the
        /// first matching tile only.
        /// </summary>
        public void UpdateItemData(ViewItemBase viewItem)
        {
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                if (tile.Equals(viewItem))
                {
                    tile.Title = viewItem.Title;
                    tile.Icon = viewItem.Icon;
                    return;
                }
            }
        }

        /// <summary>
        /// Half-open overlap test in which touching edges do not count: a tile with Right 3 and a
        /// rect with Left 3 do not intersect. The selection tile is not in ViewItems, so it is
        /// never tested.
        /// </summary>
        private bool CheckRectIntersectionWithTiles(Rect rect)
        {
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                if (tile.Bounds.Left < rect.Right && tile.Bounds.Right > rect.Left && tile.Bounds.Top < rect.Bottom && tile.Bounds.Bottom > rect.Top)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Advances in row-major order; in a 3-wide grid, (2,0) becomes (0,1). At the last cell it
        /// returns false and leaves the coordinates unchanged.
        /// </summary>
        private bool GetNextTilesGridCell(ref int cellX, ref int cellY)
        {
            if (cellX + 1 < GridWidth)
            {
                cellX++;
                return true;
            }

            if (cellY + 1 < GridHeight)
            {
                cellY++;
                cellX = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A cell is free when no tile's IsPointInside reports it; tiles not yet added to ViewItems
        /// are not seen.
        /// </summary>
        private bool IsTilesGridCellFree(int cellX, int cellY)
        {
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                if (tile.IsPointInside(cellX, cellY))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Scans forward from the given cell, that cell included, and leaves the found cell in the
        /// arguments. Returns false when every cell from there on is taken.
        /// </summary>
        private bool FindTilesGridFreeCell(ref int cellX, ref int cellY)
        {
            while (!IsTilesGridCellFree(cellX, cellY))
            {
                if (!GetNextTilesGridCell(ref cellX, ref cellY))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Tiles keep their own copies of the cell size and offsets, so this must run after any
        /// change to the canvas size, grid size or aspect mode.
        /// </summary>
        private void RefreshTiles()
        {
            foreach (var tile in ViewItems.OfType<TileViewItem>())
            {
                tile.CellWidth = CellWidth;
                tile.CellHeight = CellHeight;
                tile.OffsetX = OffsetX;
                tile.OffsetY = OffsetY;
            }

            SelectionTile.CellWidth = CellWidth;
            SelectionTile.CellHeight = CellHeight;
            SelectionTile.OffsetX = OffsetX;
            SelectionTile.OffsetY = OffsetY;
        }

        /// <summary>
        /// Needs a visible selection rectangle and an external app. A 1x1 selection opens a
        /// multi-item picker. If one item is chosen, it fills the selection cell; if several are
        /// chosen, each gets a 1x1 tile in free cells from (0,0) onward, and items that find no
        /// room are skipped. A larger selection opens the single-item picker, and the new tile
        /// spans the whole rectangle. A cancelled picker adds nothing.
        /// </summary>
        private void AddTile(ViewItemType viewItemType)
        {
            if (!IsSelectionVisible || _externalApp == null)
            {
                return;
            }

            var tilesToAdd = new List<TileViewItem>();

            // Create new tile
            if (SelectionTile.TileWidth == 1 && SelectionTile.TileHeight == 1)
            {
                // Only one cell is occupied by new tile. Select a control panel item and create new one
                ControlPanelItem[] selectedItems = _externalApp.SelectControlPanelItems();
                if (selectedItems == null)
                {
                    return;
                }

                if (selectedItems.Length == 1)
                {
                    // Only one control panel item is selected. Create a new tile
                    var tileViewItem = CreateNewTile(viewItemType, selectedItems.First(), SelectionTile.X, SelectionTile.Y, SelectionTile.TileWidth, SelectionTile.TileHeight);
                    tilesToAdd.Add(tileViewItem);
                }
                else
                {
                    // Multiple control panel items are selected. Create a new tile for each item
                    var tileCellX = 0;
                    var tileCellY = 0;
                    foreach (var item in selectedItems)
                    {
                        if (!FindTilesGridFreeCell(ref tileCellX, ref tileCellY))
                        {
                            break;
                        }

                        var tileViewItem = CreateNewTile(viewItemType, item, tileCellX, tileCellY, 1, 1);
                        tilesToAdd.Add(tileViewItem);
                        if (!GetNextTilesGridCell(ref tileCellX, ref tileCellY))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // More than one cells is occupied by new tile. Create an empty new tile
                var item = _externalApp.SelectControlPanelItem(null);
                if (item == null)
                {
                    return;
                }

                var tileViewItem = CreateNewTile(viewItemType, item, SelectionTile.X, SelectionTile.Y, SelectionTile.TileWidth, SelectionTile.TileHeight);
                tilesToAdd.Add(tileViewItem);
            }

            // An empty array from the picker reaches this point with no tiles.
            if (tilesToAdd.Count == 0)
            {
                return;
            }

            ApplyViewItemsColors(tilesToAdd);
            lock (ViewItems)
            {
                ViewItems.Add(tilesToAdd);
            }

            IsTilesChanged = true;
            _mainViewModelCallback.OnTilesViewItemsChanged();
            IsSelectionVisible = false;

            // Assigning SelectedTile clears IsSelected on other tiles, so the loop that follows
            // marks every new tile as selected again, leaving all of them in the multi-selection.
            SelectedTile = tilesToAdd.First();
            foreach (var tile in tilesToAdd)
            {
                tile.IsSelected = true;
            }
        }

        /// <summary>
        /// Wraps the picked item in a new control panel item from the helper. The tile gets an
        /// empty icon string, the item's title as both Title and ItemTitle, and the current cell
        /// size and offsets.
        /// </summary>
        private TileViewItem CreateNewTile(ViewItemType viewItemType, ControlPanelItem item, int tileX, int tileY, int tileW, int tileH)
        {
            var controlPanelItems = new ObservableCollection<ControlPanelItemBase>();
            var controlPanelItem = ControlPanelItemHelper.CreateNewControlPanelItem(item);
            controlPanelItems.Add(controlPanelItem);

            var tileViewItem = new TileViewItem(viewItemType,
                                                item.Title,
                                                controlPanelItems,
                                                string.Empty,
                                                IconLoader,
                                                tileX,
                                                tileY,
                                                tileW,
                                                tileH,
                                                CellWidth,
                                                CellHeight,
                                                OffsetX,
                                                OffsetY,
                                                false)
            {
                ItemTitle = item.Title
            };
            return tileViewItem;
        }

        /// <summary>
        /// Assigning SelectedTile clears IsSelected on every other tile, so the flags are saved
        /// first. The first tile still selected becomes primary, or none if no tile is selected,
        /// and the saved flags are then restored so the rest of the multi-selection survives.
        /// </summary>
        private void SwitchToAnotherSelectedTile()
        {
            // Save selected tiles first
            var selectedTiles = new List<TileViewItem>();
            foreach (var item in ViewItems.OfType<TileViewItem>())
            {
                if (item.IsSelected)
                {
                    selectedTiles.Add(item);
                }
            }

            // Find another selected tile to be the SelectedTile now
            SelectedTile = GetAnySelectedTile();

            // Restore selected tiles states
            foreach (var tile in selectedTiles)
            {
                tile.IsSelected = true;
            }
        }

        /// <summary>
        /// First tile in collection order with IsSelected set, or null.
        /// </summary>
        private TileViewItem GetAnySelectedTile()
        {
            foreach (var item in ViewItems.OfType<TileViewItem>())
            {
                if (item.IsSelected)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Rejects sizes of zero or less and rectangles that leave the grid. A target that overlaps
        /// another tile is accepted only when that tile has exactly the target position and size;
        /// the two then trade places. For example, with 1x1 tiles at (0,0) and (1,0), moving the
        /// first to (1,0) puts the second at (0,0).
        /// </summary>
        private bool SetTilePosition(TileViewItem tile, int x, int y, int w, int h)
        {
            if (w <= 0 || h <= 0)
            {
                // Width and height sizes are not allowed to be zero or negative
                return false;
            }

            if (x < 0 || y < 0 || x + w > GridWidth || y + h > GridHeight)
            {
                // Width and height sizes are out of range of tiles grid
                return false;
            }

            TileViewItem tileToSwap = null;
            // Unlike the move methods, this scan does not break, so the last overlapping tile
            // found is the one checked for a swap.
            foreach (var item in ViewItems.OfType<TileViewItem>())
            {
                if (item != tile && item.Bounds.Left < x + w && item.Bounds.Right > x && item.Bounds.Top < y + h && item.Bounds.Bottom > y)
                {
                    tileToSwap = item;
                }
            }

            if (tileToSwap != null)
            {
                if (tileToSwap.X == x && tileToSwap.Y == y && tileToSwap.TileWidth == w && tileToSwap.TileHeight == h)
                {
                    // Only can swap two in case of they have the same size
                    tileToSwap.UpdatePosition(tile.X, tile.Y, tile.TileWidth, tile.TileHeight);
                }
                else
                {
                    // Can't do any changes
                    return false;
                }
            }

            tile.UpdatePosition(x, y, w, h);
            // Only an accepted change reaches the callbacks; each rejection above returns before
            // any tile moves.
            _mainViewModelCallback.OnDataChanged();
            _mainViewModelCallback.OnSelectedTileChanged(SelectedTile);
            IsTilesChanged = true;
            return true;
        }

        /// <summary>
        /// Removes every tile with IsSelected, not only the primary one, so a whole multi-selection
        /// is deleted at once without confirmation.
        /// </summary>
        private void RemoveSelectedTiles()
        {
            var tilesToRemove = new List<TileViewItem>();
            foreach (var item in ViewItems.OfType<TileViewItem>())
            {
                if (item.IsSelected)
                {
                    tilesToRemove.Add(item);
                }
            }

            lock (ViewItems)
            {
                ViewItems.Remove(tilesToRemove);
            }

            SelectedTile = null;
            _mainViewModelCallback.OnTilesViewItemsChanged();
            IsTilesChanged = true;
        }

        /// <summary>
        /// Body of the polling thread. The do-while runs a pass first, then waits up to
        /// ItemsValuesUpdateTimeout seconds; WaitOne returns true once Dispose sets the event,
        /// which ends the loop. Passes outside Tiles mode only wait. Any exception ends the thread
        /// silently through the empty catch.
        /// </summary>
        private void ItemsValuesUpdateFunc()
        {
            if (_externalApp == null)
            {
                return;
            }

            try
            {
                do
                {
                    if (_mainViewModelCallback.CurrentMode == ControlPanelModeType.Tiles)
                    {
                        // Values are fetched before the lock is taken, so UI code that locks
                        // ViewItems is not held up during the external call.
                        var itemsValues = _externalApp.GetItemsValues();

                        // After the call of Dispose method, _terminationEvent will be signaled; however, lock(ViewItems) may stay blocked
                        lock (ViewItems)
                        {
                            foreach (var tileViewItem in ViewItems)
                            {
                                if (tileViewItem.Items.Count > 0)
                                {
                                    foreach (var controlPanelItem in tileViewItem.Items)
                                    {
                                        // Items with no entry in the returned map keep their
                                        // previous values.
                                        if (itemsValues.TryGetValue(controlPanelItem.ItemId, out ControlPanelItemValue itemValue))
                                        {
                                            // The timestamp is an OLE Automation date, converted
                                            // with DateTime.FromOADate.
                                            controlPanelItem.TimeStamp = DateTime.FromOADate(itemValue.Timestamp);
                                            var color = Avalonia.Media.Color.FromUInt32(itemValue.ArgbColor);
                                            // Color examples: 0xFF112233 is opaque, so its alpha
                                            // is replaced and the background becomes #33112233.
                                            // 0x80112233 keeps its alpha as #80112233. 0xFF000000
                                            // and 0x00000000 have no color and no partial alpha,
                                            // so their background is fully transparent.
                                            var hasAlpha = 0 < color.A && color.A < 255;
                                            if (color.R != 0 || color.G != 0 || color.B != 0 || hasAlpha)
                                            {
                                                controlPanelItem.BackgroundColor = hasAlpha ? string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B) : string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", ItemBackgroundAlpha, color.R, color.G, color.B);
                                            }
                                            else
                                            {
                                                controlPanelItem.BackgroundColor = "#00000000";
                                            }

                                            if (controlPanelItem is ControlPanelTextItem textItem)
                                            {
                                                textItem.TextValue = ControlPanelItemValueHelper.ConvertItemValueToText(itemValue);
                                                // Only bit values of the on/off class set the on/off
                                                // state; a positive LongValue means on.
                                                if (itemValue.Class == ItemValueClass.Data_on_off && itemValue.Type == ItemValueType.Bit)
                                                {
                                                    textItem.HasOnOffState = true;
                                                    textItem.IsOnState = itemValue.LongValue > 0;
                                                }
                                            }
                                            else if (controlPanelItem is ControlPanelSwitchItem switchItem)
                                            {
                                                // A switch is on when the value's text equals the
                                                // helper's true string; any other text turns it off.
                                                var switchState = ControlPanelItemValueHelper.ConvertItemValueToText(itemValue) == ControlPanelItemValueHelper.TrueValueString;
                                                switchItem.SetState(switchState);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                while (!_terminationEvent.WaitOne(TimeSpan.FromSeconds(ItemsValuesUpdateTimeout)));
            }
            catch
            {
                // ignored
            }
        }
    }
}

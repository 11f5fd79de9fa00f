/*
 * Turns pointer input on the grid canvas into tile edits. A press near the selected tile's border
 * starts a resize. A press inside the grid either picks a tile, so a drag moves it, or starts a
 * rectangular cell selection. Release ends the gesture. The press stores the gesture kind, the
 * start point and a snapshot of the tile's grid geometry in shared fields. Each move recomputes
 * from that snapshot and the press cell instead of adding up steps. Release clears the flags and,
 * after a cell selection, calls InitializeTileAdding.
 */
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Styling;

using ControlPanel.Common.Controls;
using ControlPanel.Common.ViewItems;

using ControlPanelEditor.Controls;
using ControlPanelEditor.ViewModels;

namespace ControlPanelEditor.Views;

public partial class TilesEditorView : UserControl
{
    /// <summary>
    /// Which edge or corner of the selected tile was grabbed; the move handler uses it to decide
    /// which of X, Y, width and height follow the pointer.
    /// </summary>
    private enum TileResizeMode
    {
        LeftEdge,
        RightEdge,
        TopEdge,
        BottomEdge,
        LeftTopCorner,
        LeftBottomCorner,
        RightTopCorner,
        RightBottomCorner,
    }

    /// <summary>
    /// At most one of these two is set per gesture; the press handler picks which, and release
    /// clears it.
    /// </summary>
    private bool _isDragging = false;
    private bool _isResizing = false;
    private TileResizeMode _tileResizeMode;
    private bool _isTileSelected = false;
    /// <summary>
    /// Pixel point of the press; moves turn it back into a cell, so every offset is measured from
    /// where the gesture began.
    /// </summary>
    private Point _dragStart;
    /// <summary>
    /// Snapshot of the selected tile's grid geometry at press time; width and height are only
    /// refreshed when a resize starts.
    /// </summary>
    private int _selectedTileX;
    private int _selectedTileY;
    private int _selectedTileW;
    private int _selectedTileH;

    public TilesEditorView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Null when the DataContext is of another type; each handler except release checks it before
    /// use.
    /// </summary>
    private TilesEditorViewModel? VM => DataContext as TilesEditorViewModel;

    /// <summary>
    /// Hit-tests the point against the selected tile's pixel rectangle; a hit needs a distance
    /// strictly below ResizeRectHalfSize. Corners are tested first, so a point near both a corner
    /// and an edge counts as the corner. Edge hits also need the point strictly between the two
    /// ends along the other axis.
    /// </summary>
    private bool CheckForTileResizeMode(Point p)
    {
        if (VM?.SelectedTile == null)
        {
            return false;
        }

        if (Math.Abs(VM.SelectedTile.PixelX - p.X) < TileViewItem.ResizeRectHalfSize &&
            Math.Abs(VM.SelectedTile.PixelY - p.Y) < TileViewItem.ResizeRectHalfSize)
        {
            _tileResizeMode = TileResizeMode.LeftTopCorner;
        }
        else if (Math.Abs(VM.SelectedTile.PixelX - p.X) < TileViewItem.ResizeRectHalfSize &&
                 Math.Abs(VM.SelectedTile.PixelY + VM.SelectedTile.PixelTileHeight - p.Y) < TileViewItem.ResizeRectHalfSize)
        {
            _tileResizeMode = TileResizeMode.LeftBottomCorner;
        }
        else if (Math.Abs(VM.SelectedTile.PixelX + VM.SelectedTile.PixelTileWidth - p.X) < TileViewItem.ResizeRectHalfSize &&
                 Math.Abs(VM.SelectedTile.PixelY - p.Y) < TileViewItem.ResizeRectHalfSize)
        {
            _tileResizeMode = TileResizeMode.RightTopCorner;
        }
        else if (Math.Abs(VM.SelectedTile.PixelX + VM.SelectedTile.PixelTileWidth - p.X) < TileViewItem.ResizeRectHalfSize &&
                 Math.Abs(VM.SelectedTile.PixelY + VM.SelectedTile.PixelTileHeight - p.Y) < TileViewItem.ResizeRectHalfSize)
        {
            _tileResizeMode = TileResizeMode.RightBottomCorner;
        }
        else if (Math.Abs(VM.SelectedTile.PixelX - p.X) < TileViewItem.ResizeRectHalfSize &&
                 p.Y > VM.SelectedTile.PixelY && p.Y < VM.SelectedTile.PixelY + VM.SelectedTile.PixelTileHeight)
        {
            _tileResizeMode = TileResizeMode.LeftEdge;
        }
        else if (Math.Abs(VM.SelectedTile.PixelX + VM.SelectedTile.PixelTileWidth - p.X) < TileViewItem.ResizeRectHalfSize &&
                 p.Y > VM.SelectedTile.PixelY && p.Y < VM.SelectedTile.PixelY + VM.SelectedTile.PixelTileHeight)
        {
            _tileResizeMode = TileResizeMode.RightEdge;
        }
        else if (Math.Abs(VM.SelectedTile.PixelY - p.Y) < TileViewItem.ResizeRectHalfSize &&
                 p.X > VM.SelectedTile.PixelX && p.X < VM.SelectedTile.PixelX + VM.SelectedTile.PixelTileWidth)
        {
            _tileResizeMode = TileResizeMode.TopEdge;
        }
        else if (Math.Abs(VM.SelectedTile.PixelY + VM.SelectedTile.PixelTileHeight - p.Y) < TileViewItem.ResizeRectHalfSize &&
                 p.X > VM.SelectedTile.PixelX && p.X < VM.SelectedTile.PixelX + VM.SelectedTile.PixelTileWidth)
        {
            _tileResizeMode = TileResizeMode.BottomEdge;
        }
        else
        {
            // No zone was hit: resize state is left as it was, and the press handler goes on to
            // tile or cell selection.
            return false;
        }

        // Snapshot the geometry now, because every later move computes from these values and not
        // from the tile's current size.
        _isResizing = true;
        _dragStart = p;
        _selectedTileX = VM.SelectedTile.X;
        _selectedTileY = VM.SelectedTile.Y;
        _selectedTileW = VM.SelectedTile.TileWidth;
        _selectedTileH = VM.SelectedTile.TileHeight;

        return true;
    }

    // Handlers

    private void OnCanvasPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        if (VM == null || sender is not Canvas canvas)
            return;

        var p = e.GetPosition(canvas);
        (int cellX, int cellY) = PointToCell(p);

        // Resize is checked before selection, so grabbing the selected tile's border wins over
        // picking a tile that lies under the pointer.
        if (CheckForTileResizeMode(p))
        {
            e.Pointer.Capture(canvas);
            e.Handled = true;
            return;
        }

        _isTileSelected = VM.SelectTile(cellX, cellY, e.KeyModifiers.HasFlag(KeyModifiers.Control));

        // A press outside the grid still captures the pointer and marks the event handled, but no
        // drag starts, so later moves are ignored.
        if (cellX >= VM.GridWidth || cellX < 0 || cellY >= VM.GridHeight || cellY < 0)
        {
            e.Pointer.Capture(canvas);
            e.Handled = true;
            return;
        }

        VM.IsCanvasSelected = !_isTileSelected;
        VM.IsSelectionVisible = !_isTileSelected;

        _isDragging = true;
        _dragStart = p;

        if (!_isTileSelected)
        {
            // Start a one-cell selection at the pressed cell; moves stretch it from here.
            VM.UpdateSelectionTile(cellX, cellY, cellX, cellY);
        }
        else if (VM.SelectedTile != null)
        {
            // Only the position is stored, because dragging a tile moves it without changing its
            // size.
            _selectedTileX = VM.SelectedTile.X;
            _selectedTileY = VM.SelectedTile.Y;
        }

        // Capture keeps move and release events coming while the pointer is outside the canvas.
        e.Pointer.Capture(canvas);
        e.Handled = true;
    }

    private void OnCanvasPointerMoved(object? sender, PointerEventArgs e)
    {
        if (!_isDragging && !_isResizing)
            return;

        if (VM == null || sender is not Canvas canvas)
            return;

        (int oldX, int oldY) = PointToCell(_dragStart);
        var p = e.GetPosition(canvas);
        (int cellX, int cellY) = PointToCell(p);

        // Left and top formulas keep the opposite side fixed. With X 2 and width 3 (columns 2 to
        // 4), moving to column 1 gives X 1 and width 3 + 2 − 1 = 4, still ending at column 4.
        // Right and bottom use cell − X + 1, so the pointer's cell becomes the last one covered: X
        // 2 and column 5 gives width 4.
        if (_isResizing)
        {
            if (_tileResizeMode == TileResizeMode.LeftEdge)
            {
                VM.SetSelectedTilePosition(cellX, _selectedTileY, _selectedTileW + _selectedTileX - cellX, _selectedTileH);
            }
            else if (_tileResizeMode == TileResizeMode.RightEdge)
            {
                VM.SetSelectedTilePosition(_selectedTileX, _selectedTileY, cellX - _selectedTileX + 1, _selectedTileH);
            }
            else if (_tileResizeMode == TileResizeMode.TopEdge)
            {
                VM.SetSelectedTilePosition(_selectedTileX, cellY, _selectedTileW, _selectedTileH + _selectedTileY - cellY);
            }
            else if (_tileResizeMode == TileResizeMode.BottomEdge)
            {
                VM.SetSelectedTilePosition(_selectedTileX, _selectedTileY, _selectedTileW, cellY - _selectedTileY + 1);
            }
            else if (_tileResizeMode == TileResizeMode.LeftTopCorner)
            {
                VM.SetSelectedTilePosition(
                    cellX, cellY,
                    _selectedTileW + _selectedTileX - cellX,
                    _selectedTileH + _selectedTileY - cellY);
            }
            else if (_tileResizeMode == TileResizeMode.LeftBottomCorner)
            {
                VM.SetSelectedTilePosition(
                    cellX, _selectedTileY,
                    _selectedTileW + _selectedTileX - cellX,
                    cellY - _selectedTileY + 1);
            }
            else if (_tileResizeMode == TileResizeMode.RightTopCorner)
            {
                VM.SetSelectedTilePosition(
                    _selectedTileX, cellY,
                    cellX - _selectedTileX + 1,
                    _selectedTileH + _selectedTileY - cellY);
            }
            else if (_tileResizeMode == TileResizeMode.RightBottomCorner)
            {
                VM.SetSelectedTilePosition(
                    _selectedTileX, _selectedTileY,
                    cellX - _selectedTileX + 1,
                    cellY - _selectedTileY + 1);
            }
            // Return so a resize gesture never also moves the tile or the selection.
            return;
        }

        // Selection spans from the press cell to the current cell.
        if (!_isTileSelected)
        {
            VM.UpdateSelectionTile(oldX, oldY, cellX, cellY);
        }
        else
        {
            // Shift by the cell offset since the press. With the tile at X 3, pressed in column 4
            // and now over column 6, X becomes 5.
            VM.SetSelectedTileX(_selectedTileX + (cellX - oldX));
            VM.SetSelectedTileY(_selectedTileY + (cellY - oldY));
        }
    }

    private void OnCanvasPointerReleased(object? sender, PointerReleasedEventArgs e)
    {
        // Resize geometry was already applied during moves, so release only ends the gesture.
        if (_isResizing)
        {
            _isResizing = false;
            return;
        }

        if (!_isDragging || VM == null || sender is not Canvas canvas)
            return;

        _isDragging = false;

        if (!_isTileSelected)
        {
            // The final rectangle is recomputed from the release point only when the view model
            // reports no visible selection; otherwise the last move's rectangle stands.
            if (!VM.IsSelectionVisible) 
            {
                (int oldX, int oldY) = PointToCell(_dragStart);
                var p = e.GetPosition(canvas);
                (int cellX, int cellY) = PointToCell(p);
                VM.UpdateSelectionTile(oldX, oldY, cellX, cellY);
            }
            // Each completed cell selection hands off to tile adding; a tile drag does not.
            VM.InitializeTileAdding();
        }

        // Release the capture taken on press.
        e.Pointer.Capture(null);
        e.Handled = true;
    }

    private void OnCanvasSizeChanged(object? sender, SizeChangedEventArgs e)
    {
        if (VM == null) return;

        // Border thickness is taken off the reported size, clamped at zero so a very small canvas
        // never yields a negative width or height.
        VM.CanvasWidth = Math.Max(e.NewSize.Width - TileViewItem.BorderThicknessSize, 0);
        VM.CanvasHeight = Math.Max(e.NewSize.Height - TileViewItem.BorderThicknessSize, 0);
    }

    /// <summary>
    /// Callers check VM for null first; this method dereferences it directly.
    /// </summary>
    private (int cellX, int cellY) PointToCell(Point p)
    {
        // Floor, not a plain cast, so points left of or above the offset give negative cells. With
        // offset 10, cell width 20 and X 5, (5 − 10) / 20 = −0.25 floors to −1, where a cast would
        // give 0. That lets the press handler's out-of-grid check catch such points.
        int cx = (int)Math.Floor((p.X - VM.OffsetX) / VM.CellWidth);
        int cy = (int)Math.Floor((p.Y - VM.OffsetY) / VM.CellHeight);
        return (cx, cy);
    }
}

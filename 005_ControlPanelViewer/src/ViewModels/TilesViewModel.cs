/*
 * Lays out tile view items on a grid that fits a pixel area. Width and Height give the available
 * size, and GridWidth and GridHeight give the number of cells. Every setter that changes a value,
 * and any change to the view items, runs RefreshTiles. RefreshTiles writes the cell size and
 * centring offsets into each TileViewItem.
 */
using System;
using System.Linq;
using ControlPanel.Common.ViewItems;
using ControlPanel.Common.ViewModels;

namespace ControlPanelViewer.ViewModels;

public class TilesViewModel : ViewItemsViewModelBase, IDisposable
{
    /// <summary>
    /// With these defaults, every cell is 1 by 1 pixel and both offsets are 0.
    /// </summary>
    private double _width = 1;
    private double _height = 1;

    private int _gridWidth = 1;
    private int _gridHeight = 1;
    
    private bool _shouldKeepAspectRatio = true;

    public void Dispose()
    {
    }

    public double Width
    {
        get => _width;
        set
        {
            // Sizes that differ by less than 1e-8 count as equal, so tiny floating-point
            // differences do not trigger a refresh.
            if (Math.Abs(_width - value) < 1e-8) 
                return;
            
            _width = value;
            RefreshTiles();
        }
    }

    public double Height
    {
        get => _height;
        set
        {
            if (Math.Abs(_height - value) < 1e-8) 
                return;
            
            _height = value;
            RefreshTiles();
        }
    }

    public int GridWidth
    {
        get => _gridWidth;
        set
        {
            if (_gridWidth == value) 
                return;
            
            _gridWidth = value;
            RefreshTiles();
        }
    }

    public int GridHeight
    {
        get => _gridHeight;
        set
        {
            if (_gridHeight == value) 
                return;
            
            _gridHeight = value;
            RefreshTiles();
        }
    }
    
    public bool ShouldKeepAspectRatio
    {
        get => _shouldKeepAspectRatio;
        set
        {
            if (_shouldKeepAspectRatio == value) 
                return;
            
            _shouldKeepAspectRatio = value;
            RefreshTiles();
        }
    }


    public override void OnViewItemsChanged()
    {
        RefreshTiles();
    }

    /// <summary>
    /// When the aspect ratio is kept, cells are square, sized by the tighter axis and at least 1: a
    /// 300x200 area on a 3x4 grid gives min(100, 50) = 50. Otherwise each axis is divided
    /// separately and truncated, which can give 0.
    /// </summary>
    private int CellWidth => ShouldKeepAspectRatio 
        ? (int)Math.Max(Math.Min(Width / GridWidth, Height / GridHeight), 1)
        : (int)(Width / GridWidth);
    private int CellHeight => ShouldKeepAspectRatio 
        ? (int)Math.Max(Math.Min(Width / GridWidth, Height / GridHeight), 1)
        : (int)(Height / GridHeight);

    /// <summary>
    /// The leftover space is split evenly on both sides to centre the grid: in the example above,
    /// (300 - 3*50)/2 = 75 horizontally and (200 - 4*50)/2 = 0 vertically.
    /// </summary>
    private int OffsetX => (int)((Width - GridWidth * CellWidth) / 2);
    private int OffsetY => (int)((Height - GridHeight * CellHeight) / 2);

    /// <summary>
    /// Only TileViewItem entries are updated, and other item types in ViewItems are skipped.
    /// </summary>
    private void RefreshTiles()
    {
        foreach (var tileViewItem in ViewItems.OfType<TileViewItem>())
        {
            tileViewItem.CellWidth = CellWidth;
            tileViewItem.CellHeight = CellHeight;
            tileViewItem.OffsetX = OffsetX;
            tileViewItem.OffsetY = OffsetY;
        }
    }
}

/*
 * Models a tile placed on a cell grid. Position and size are stored in cell units and turned into
 * pixels using the cell size and an offset. TileRect holds an edge-based rectangle in those same
 * cell units, and Bounds produces it. Each setter raises notices for the pixel values that depend
 * on it, and the resize, selection and invalid states together decide the stacking order. The tile
 * content object is built in the constructor and rebuilt on each UpdateView, choosing default or
 * empty content from the item type and the item count.
 */
using ControlPanel.Common.Controls;
using ControlPanel.Common.Interface;
using ControlPanel.Common.Items;
using System.Collections.ObjectModel;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using ControlPanel.Common.ViewModels;
using ReactiveUI;

namespace ControlPanel.Common.ViewItems;

/// <summary>
/// Stores edges rather than an origin and a size, with Right and Bottom exclusive. new TileRect(2,
/// 1, 3, 2) gives Left 2, Right 5, Top 1 and Bottom 3, and Width and Height recover 3 and 2.
/// </summary>
public class TileRect
{
    public TileRect(int x, int y, int width, int height)
    {
        Left = x;
        Right = x + width;

        Top = y;
        Bottom = y + height;
    }
    public int Left { get; set; }
    public int Right { get; set; }

    public int Top { get; set; }
    public int Bottom { get; set; }

    public int Height => Bottom - Top;
    public int Width => Right - Left;

    /// <summary>
    /// Compares all four edges. Because it is an overload taking TileRect, it is chosen only when
    /// the argument's static type is TileRect; object.Equals and hash-based collections still use
    /// reference equality.
    /// </summary>
    public bool Equals(TileRect r)
    {
        return r.Left == Left && r.Right == Right && r.Top == Top && r.Bottom == Bottom;
    }
}

public class TileViewItem : ViewItemBase
{
    public static readonly int BorderThicknessSize = 2;
    /// <summary>
    /// Evaluates to 1 with a thickness of 2; the cast truncates, so an odd thickness would round
    /// down.
    /// </summary>
    public static readonly int BorderHalfThicknessSize = (int)(BorderThicknessSize / 2.0);
    public static readonly int ResizeRectSize = 4 * BorderThicknessSize;
    public static readonly int ResizeRectHalfSize = (int)(ResizeRectSize / 2.0);
    /// <summary>
    /// With the defaults, ResizeRectSize is 8 and its half is 4, so this offset is -(4 - 1) = -3 on
    /// every side, reaching 3 units outward past the border.
    /// </summary>
    public static readonly Thickness ResizeBorderOffset = new Thickness(-((int)(ResizeRectSize / 2.0) - BorderHalfThicknessSize));
    public static readonly Thickness BorderThickness = new Thickness(BorderThicknessSize);

    private int _offsetX;
    private int _offsetY;
    private int _x;
    private int _y;
    private int _w;
    private int _h;
    private bool _isSelected = false;
    private bool _canResize = false;
    private int _cellWidth = 1;
    private int _cellHeight = 1;
    private TileViewControlData _tileContentData = new TileViewControlData();

    public TileViewItem(ViewItemType type, string title, ObservableCollection<ControlPanelItemBase> items, string icon, IIconLoader iconLoader,
        int x, int y, int w, int h, int cellWidth, int cellHeight, int offsetX, int offsetY, bool needIconsColoring = false)
        : base(type, title, items, icon, iconLoader)
    {
        // Fields are written directly, so no change notices fire during construction. The content
        // data is built last because it reads Type and Items, which the base constructor has
        // already set.
        _x = x;
        _y = y;
        _w = w;
        _h = h;
        _cellWidth = cellWidth;
        _cellHeight = cellHeight;
        _offsetX = offsetX;
        _offsetY = offsetY;
        NeedIconsColoring = needIconsColoring;

        TileContentData = CreateTileContentData();
    }

    /// <summary>
    /// X, Y, TileWidth and TileHeight are in cell units and are changed only through
    /// UpdatePosition. Each notifies just its pixel counterpart, and only when the value actually
    /// differs.
    /// </summary>
    public int X
    {
        get => _x;
        private set
        {
            if (_x != value)
            {
                _x = value;
                this.RaisePropertyChanged(nameof(PixelX));
            }
        }
    }

    public int Y
    {
        get => _y;
        private set
        {
            if (_y != value)
            {
                _y = value;
                this.RaisePropertyChanged(nameof(PixelY));
            }
        }
    }

    public int TileWidth
    {
        get => _w;
        private set
        {
            if (_w != value)
            {
                _w = value;
                this.RaisePropertyChanged(nameof(PixelTileWidth));
            }
        }
    }

    public int TileHeight
    {
        get => _h;
        private set
        {
            if (_h != value)
            {
                _h = value;
                this.RaisePropertyChanged(nameof(PixelTileHeight));
            }
        }
    }

    /// <summary>
    /// Cell size feeds both the pixel position and the pixel size, so both are notified.
    /// </summary>
    public int CellWidth
    {
        get => _cellWidth;
        set
        {
            if (_cellWidth == value) return;

            _cellWidth = value;
            this.RaisePropertyChanged(nameof(PixelX));
            this.RaisePropertyChanged(nameof(PixelTileWidth));
        }
    }

    public int CellHeight
    {
        get => _cellHeight;
        set
        {
            if (_cellHeight == value) return;

            _cellHeight = value;
            this.RaisePropertyChanged(nameof(PixelY));
            this.RaisePropertyChanged(nameof(PixelTileHeight));
        }
    }

    /// <summary>
    /// The offset shifts only the pixel position; the pixel size does not depend on it.
    /// </summary>
    public int OffsetX
    {
        get => _offsetX;
        set
        {
            if (_offsetX == value) return;

            _offsetX = value;
            this.RaisePropertyChanged(nameof(PixelX));
        }
    }

    public int OffsetY
    {
        get => _offsetY;
        set
        {
            if (_offsetY == value) return;

            _offsetY = value;
            this.RaisePropertyChanged(nameof(PixelY));
        }
    }

    /// <summary>
    /// Example: OffsetX 10, X 2 and CellWidth 50 give 10 + 2 * 50 = 110.
    /// </summary>
    public int PixelX => OffsetX + X * CellWidth;

    public int PixelY => OffsetY + Y * CellHeight;

    /// <summary>
    /// Adds one full border thickness to the span of cells, so TileWidth 3 with CellWidth 50 gives
    /// 3 * 50 + 2 = 152.
    /// </summary>
    public int PixelTileWidth => TileWidth * CellWidth + BorderThicknessSize;

    public int PixelTileHeight => TileHeight * CellHeight + BorderThicknessSize;

    public TileRect Bounds => new TileRect(X, Y, TileWidth, TileHeight);

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // The outer check keeps ZIndex from being raised again when the value is unchanged.
            // RaiseAndSetIfChanged then stores the value and notifies IsSelected.
            if (_isSelected != value)
            {
                this.RaiseAndSetIfChanged(ref _isSelected, value);
                this.RaisePropertyChanged(nameof(ZIndex));
            }
        }
    }

    public bool CanResize
    {
        get => _canResize;
        set
        {
            if (_canResize != value)
            {
                this.RaiseAndSetIfChanged(ref _canResize, value);
                this.RaisePropertyChanged(nameof(ZIndex));
            }
        }
    }

    /// <summary>
    /// Priority runs resize, then selection, then invalid. A tile that is both selected and
    /// resizable gets 3000. IsInvalid is read from the base class.
    /// </summary>
    public int ZIndex
    {
        get
        {
            if (CanResize)
            {
                return 3000;
            }
            else if (IsSelected)
            {
                return 2000;
            }
            else if (IsInvalid)
            {
                return 1000;
            }
            else
            {
                return 0;
            }
        }
    }

    public TileViewControlData TileContentData
    {
        get => _tileContentData;
        set => this.RaiseAndSetIfChanged(ref _tileContentData, value);
    }

    public bool NeedIconsColoring { get; } = false;

    /// <summary>
    /// Takes cell coordinates, not pixels, and uses half-open ranges. A tile at X 2 with TileWidth
    /// 3 contains x 2, 3 and 4 but not 5.
    /// </summary>
    public bool IsPointInside(int x, int y)
    {
        bool isInside = X <= x && x < X + TileWidth && Y <= y && y < Y + TileHeight;
        return isInside;
    }

    /// <summary>
    /// Each assignment goes through a private setter, so only the coordinates that really changed
    /// raise notices.
    /// </summary>
    public void UpdatePosition(int x, int y, int w, int h)
    {
        X = x;
        Y = y;
        TileWidth = w;
        TileHeight = h;
    }

    public override void UpdateView()
    {
        base.UpdateView();
        // Rebuilt after the base refresh, so an item list that became empty or non-empty switches
        // between empty and default content.
        TileContentData = CreateTileContentData();
    }

    private TileViewControlData CreateTileContentData()
    {
        // Only a Default-type item with at least one entry gets default content. Every other type,
        // and a Default item with no entries, gets empty content.
        if (Type == ViewItemType.Default)
        {
            if (Items.Count == 0)
            {
                return new EmptyTileViewControlData(this);
            }
            return new DefaultTileViewControlData(this);
        }

        return new EmptyTileViewControlData(this);
    }
}

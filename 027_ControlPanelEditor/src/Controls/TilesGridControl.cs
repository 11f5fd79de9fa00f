using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;

namespace ControlPanelEditor.Controls
{
    /// <summary>
    /// Draws the lines of the tiles grid behind the tiles editor's canvas. Cells are sized and the
    /// grid centred as TilesEditorViewModel does for its tiles, from this control's own size.
    /// </summary>
    public class TilesGridControl : Control
    {
        public static readonly StyledProperty<int> GridWidthProperty =
            AvaloniaProperty.Register<TilesGridControl, int>(nameof(GridWidth), 1);

        public static readonly StyledProperty<int> GridHeightProperty =
            AvaloniaProperty.Register<TilesGridControl, int>(nameof(GridHeight), 1);

        public static readonly StyledProperty<bool> ShouldKeepAspectRatioProperty =
            AvaloniaProperty.Register<TilesGridControl, bool>(nameof(ShouldKeepAspectRatio), true);

        public static readonly StyledProperty<IBrush> TilesGridBrushProperty =
            AvaloniaProperty.Register<TilesGridControl, IBrush>(nameof(TilesGridBrush), Brushes.LightGray);

        static TilesGridControl()
        {
            AffectsRender<TilesGridControl>(GridWidthProperty, GridHeightProperty, ShouldKeepAspectRatioProperty, TilesGridBrushProperty);
        }

        public int GridWidth
        {
            get => GetValue(GridWidthProperty);
            set => SetValue(GridWidthProperty, value);
        }

        public int GridHeight
        {
            get => GetValue(GridHeightProperty);
            set => SetValue(GridHeightProperty, value);
        }

        public bool ShouldKeepAspectRatio
        {
            get => GetValue(ShouldKeepAspectRatioProperty);
            set => SetValue(ShouldKeepAspectRatioProperty, value);
        }

        public IBrush TilesGridBrush
        {
            get => GetValue(TilesGridBrushProperty);
            set => SetValue(TilesGridBrushProperty, value);
        }

        public override void Render(DrawingContext context)
        {
            if (GridWidth <= 0 || GridHeight <= 0)
            {
                return;
            }

            double width = Bounds.Width;
            double height = Bounds.Height;

            int cellWidth = ShouldKeepAspectRatio
                ? (int)Math.Max(Math.Min(width / GridWidth, height / GridHeight), 1)
                : (int)(width / GridWidth);
            int cellHeight = ShouldKeepAspectRatio ? cellWidth : (int)(height / GridHeight);
            if (cellWidth <= 0 || cellHeight <= 0)
            {
                return;
            }

            int offsetX = (int)((width - GridWidth * cellWidth) / 2.0);
            int offsetY = (int)((height - GridHeight * cellHeight) / 2.0);
            var pen = new Pen(TilesGridBrush, 1);

            for (int x = 0; x <= GridWidth; x++)
            {
                double px = offsetX + x * cellWidth + 0.5;
                context.DrawLine(pen, new Point(px, offsetY), new Point(px, offsetY + GridHeight * cellHeight));
            }

            for (int y = 0; y <= GridHeight; y++)
            {
                double py = offsetY + y * cellHeight + 0.5;
                context.DrawLine(pen, new Point(offsetX, py), new Point(offsetX + GridWidth * cellWidth, py));
            }
        }
    }
}

/*
 * Draws a heatmap as translucent rounded cells over the control's background, and picks each
 * cell's colour from a gradient brush by its density. Both dependency properties affect rendering,
 * so changing the brush or the heatmap redraws the control. OnRender splits the row-major data
 * into cells, drops the empty ones and paints the rest from lowest to highest density.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CSM.Common.Extensions;

namespace ManagedReports.Heatmaps
{
	public class HeatmapControl : Control
	{
		public static readonly DependencyProperty HeatmapBrushProperty;
		public static readonly DependencyProperty HeatmapProperty;

		static HeatmapControl()
		{
			HeatmapBrushProperty = DependencyProperty.Register("HeatmapBrush", typeof(GradientBrush), typeof(HeatmapControl), 
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
			HeatmapProperty = DependencyProperty.Register("Heatmap", typeof(Heatmap), typeof(HeatmapControl), 
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(HeatmapControl), 
				new FrameworkPropertyMetadata(typeof(HeatmapControl)));
		}
		
		public HeatmapControl()
		{
			// Caches the rendered output as a bitmap; ClipToBounds keeps the inflated edge cells
			// inside the control.
			CacheMode = new BitmapCache { SnapsToDevicePixels = true, EnableClearType = true};
			ClipToBounds = true;
		}
		
		public GradientBrush HeatmapBrush
		{
			get => (GradientBrush)GetValue(HeatmapBrushProperty);
			set => SetValue(HeatmapBrushProperty, value);
		}

		public Heatmap Heatmap
		{
			get => (Heatmap)GetValue(HeatmapProperty);
			set => SetValue(HeatmapProperty, value);
		}
		
		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);
			
			var renderRect = new Rect(RenderSize);
			DrawBackground(dc, renderRect);
			DrawHeatmap(dc, renderRect);
		}
		
		private void DrawBackground(DrawingContext dc, Rect renderRect)
		{
			dc.DrawRectangle(Background, null, renderRect);
		}
		
		private void DrawHeatmap(DrawingContext dc, Rect renderRect)
		{
			var brush = HeatmapBrush;
			if (brush == null)
			{
				return;
			}

			var heatmap = Heatmap;
			if (heatmap == null)
			{
				return;
			}

			var cells = new System.Collections.Generic.List<Cell>();

			for (int i = 0; i < heatmap.Data.Length; ++i)
			{
				double density = heatmap.Data[i];
				// Densities below 1e-6 count as empty and are skipped, so the background shows
				// through.
				if (density < 1e-6)
				{
					continue;
				}
				
				// Row-major index: with 4 columns, index 9 gives row 2 and column 1.
				int row = i / heatmap.Columns;
				int column = i - row * heatmap.Columns;

				var cell = new Cell { Row = row, Column = column, Density = density };
				cells.Add(cell);
			}
			
			var cellSize = new Size(renderRect.Size.Width / heatmap.Columns, renderRect.Size.Height / heatmap.Rows);
			// All cells share one 0.6 opacity layer, which is popped after the loop.
			dc.PushOpacity(0.6);
			
			// Ascending order draws denser cells last, so they overlap their lower neighbours.
			foreach (var cell in cells.OrderBy(x => x.Density))
			{
				var cellBrush = new SolidColorBrush(brush.GetRelativeColor(cell.Density));
				
				var location = new Point(cellSize.Width * cell.Column, cellSize.Height * cell.Row);
				var rect = new Rect(location, cellSize);
				// Each side grows by 10% of the cell size, so neighbours overlap; a 20-wide cell
				// becomes 24 wide.
				rect.Inflate(cellSize.Width * 0.1, cellSize.Height * 0.1);
				
				// The guidelines snap the cell edges to device pixels and are popped right after
				// each cell is drawn.
				dc.PushGuidelineSet(new GuidelineSet(new[] { rect.Left, rect.Right }, new[] { rect.Top, rect.Bottom }));
				dc.DrawRoundedRectangle(cellBrush, null, rect, cellSize.Width * 0.2, cellSize.Height * 0.2);
				dc.Pop();
			}
			
			dc.Pop();
		}
		
		private struct Cell
		{
			public int Row;
			public int Column;
			public double Density;
		}
	}
}

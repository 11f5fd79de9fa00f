/*
 * Renders the view's Grid into a JPEG once, when the control first loads, using the view model's
 * image source for the output size. The encoded bytes or the exception caught along the way are
 * kept in Result and Exception for the hosting code to read after the view has loaded.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ralsavel.Diagnostics;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace ManagedReports.Heatmaps
{
	public partial class ExportHeatmapView : UserControl
	{
		public ExportHeatmapView()
		{
			InitializeComponent();
			
			Loaded += OnLoaded;
		}
		
		public byte[] Result { get; private set; }
		public Exception Exception { get; private set; }

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (_exported)
			{
				// Loaded can fire again if the control rejoins a visual tree; the export must run
				// only once, so a repeat trips the assertion and is ignored.
				Trace.Assert(false);
				return;
			}
			
			ExportHeatmapAsJpeg();
			_exported = true;
		}
		
		private void ExportHeatmapAsJpeg()
		{
			try
			{
				var imageSource = ((ExportHeatmapViewModel) DataContext).ImageSource;
				var sourceSize = new Size(imageSource.Width, imageSource.Height);
				var visual = new DrawingVisual();

				using (var dc = visual.RenderOpen())
				{
					// The Grid is painted through a VisualBrush into a rectangle of the source's
					// size, so the bitmap matches the image and not the view's layout.
					dc.DrawRectangle(new VisualBrush(Grid), null, new System.Windows.Rect(new Point(), sourceSize));
				}
				
				// At 96 DPI one device-independent unit is one pixel, so a 640x480 source gives a
				// 640x480 JPEG.
				var renderBitmap = new RenderTargetBitmap(
					(int)sourceSize.Width, (int)sourceSize.Height,
					96d, 96d, PixelFormats.Pbgra32);
				renderBitmap.Render(visual);
				
				var jpegEncoder = new JpegBitmapEncoder();
				jpegEncoder.Frames.Add(BitmapFrame.Create(renderBitmap));

				using (var ms = new MemoryStream())
				{
					jpegEncoder.Save(ms);
					Result = ms.ToArray();
				}
			}
			catch (Exception exception)
			{
				// The failure is stored and not thrown because this runs inside a Loaded handler;
				// HeatmapExporting rethrows it.
				Exception = exception;
			}
		}
		
		private bool _exported;
	}
}

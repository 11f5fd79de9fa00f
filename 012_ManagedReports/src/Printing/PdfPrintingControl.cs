/*
 * Prints PDF bytes through a hidden DevExpress PdfViewerControl, which it creates on first use and
 * keeps as its content. When loaded, it puts itself into its own PdfPrinting property, so a
 * binding on that property can pass the printing interface to other code. Print loads the bytes
 * from a read-only stream and prints, then closes the document while the stream is still open.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.PdfViewer;

namespace ManagedReports.Printing
{
	public class PdfPrintingControl : ContentControl, IPdfPrinting
	{
		public static DependencyProperty PdfPrintingProperty;

		static PdfPrintingControl()
		{
			PdfPrintingProperty = DependencyProperty.Register("PdfPrinting", typeof(IPdfPrinting), typeof(PdfPrintingControl),
				new PropertyMetadata(null));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(PdfPrintingControl),
				new FrameworkPropertyMetadata(typeof(PdfPrintingControl)));
		}
		
		public PdfPrintingControl()
		{
			Loaded += OnLoaded;
		}
		
		public IPdfPrinting PdfPrinting
		{
			get => (IPdfPrinting)GetValue(PdfPrintingProperty);
			set => SetValue(PdfPrintingProperty, value);
		}

		public void Print(byte[] pdf)
		{
			var viewer = GetOrCreateViewer();
			using (var stream = new MemoryStream(pdf, false))
			{
				viewer.DocumentSource = stream;
				viewer.Print();
				viewer.CloseDocumentCommand?.Execute(null);				// Close document before stream disposes
			}
		}
		
		private PdfViewerControl Viewer => (PdfViewerControl)Content;
		
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// SetCurrentValue keeps any binding on the property, where SetValue would replace it.
			SetCurrentValue(PdfPrintingProperty, this);
		}
		
		private PdfViewerControl GetOrCreateViewer()
		{
			if (Viewer != null)
			{
				return Viewer;
			}
			
			// Installs the custom localizer before the first viewer is built.
			DevExpressPdfViewerLocalizer.Initialize();
			
			var viewer = new PdfViewerControl();

			ThemeManager.SetThemeName(viewer, Theme.VS2017DarkName);
			viewer.Visibility = Visibility.Hidden;
			// Synchronous loading lets Print run right after DocumentSource is set.
			viewer.AsyncDocumentLoad = false;
			viewer.ShowOpenFileOnStartScreen = false;
			viewer.ShowPrintStatusDialog = false;

			SetCurrentValue(ContentProperty, viewer);

			return Viewer;
		}
	}
}

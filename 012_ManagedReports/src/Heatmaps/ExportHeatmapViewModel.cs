/*
 * Holds the image, heatmap and title that the export view binds to.
 */
using System.Windows.Media;

namespace ManagedReports.Heatmaps
{
	public class ExportHeatmapViewModel
	{
		public ImageSource ImageSource { get; set; }
		public Heatmap Heatmap { get; set; }
		
		public string Title { get; set; }
	}
}

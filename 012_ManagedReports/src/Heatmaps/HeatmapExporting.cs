/*
 * Produces JPEG bytes by hosting an ExportHeatmapView, sized to the image, in a MessageOnlyWindow
 * that is shown and closed at once. The code reads the view's result right after Close, so it
 * relies on the view's Loaded-time export having run by then. A captured exception is rethrown,
 * and an empty result raises InvalidOperationException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using CSM.Controls;
using CSM.Shared.Helpers;
using ManagedReports.Snapshots;
using CYNOTECManagedReports.Properties;

namespace ManagedReports.Heatmaps
{
	public static class HeatmapExporting
	{
		public static byte[] ExportJpeg(ImageSource imageSource, Heatmap heatmap, string title)
		{
			var viewModel = new ExportHeatmapViewModel
			{
				ImageSource = imageSource,
				Heatmap = heatmap,
				Title = title
			};
			
			var view = new ExportHeatmapView
			{
				DataContext = viewModel,
				Width = imageSource.Width,
				Height = imageSource.Height
			};

			var window = new MessageOnlyWindow
			{
				Content = view
			};
			
			// Must be visible to render GPU-drawn contents (video image) and not just be measured and arranged
			window.Show();
			window.Close();
			
			if (view.Exception != null)
			{
				throw view.Exception;
			}
			
			if (view.Result == null)
			{
				throw new InvalidOperationException();
			}
			
			return view.Result;
		}
	}
}

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CSM.Common.Extensions;
using DevExpress.Xpf.PdfViewer;
using CYNOTECManagedReports.Properties;

namespace ManagedReports.Printing
{
	/// <summary>
	/// Replaces the DevExpress PDF viewer's built-in interface texts with strings from the
	/// application's resources. The static constructor fills a lookup keyed by string id and then
	/// installs a new instance as the active localizer. The replacement therefore takes effect the
	/// first time the type is touched, and Initialize exists only to cause that. Ids without an
	/// entry, or whose entry is null, fall back to the DevExpress defaults.
	/// </summary>
	internal class DevExpressPdfViewerLocalizer : PdfViewerLocalizer
	{
		/// <summary>
		/// Runs once, before first use. The dictionary has to be filled before Active is set,
		/// because the installed instance reads it on every lookup.
		/// </summary>
		static DevExpressPdfViewerLocalizer()
		{
			// Covers the cancel button, the empty-document message and the print dialog's labels,
			// page range, page sizing, orientation and print-to-file choices. The PRN filter joins
			// the localized label with the fixed "(.prn)|*.prn" part, which is the
			// description|pattern form a file dialog filter uses.
			LocalizedStrings = new Dictionary<PdfViewerStringId, string>
			{
				{ PdfViewerStringId.CancelButtonCaption, Resources.STR_DevExpressPdfViewerLocalizer_CancelButtonCaption },
				{ PdfViewerStringId.MessageDocumentHasNoPages,
					Resources.STR_DevExpressPdfViewerLocalizer_MessageDocumentHasNoPages },

				{ PdfViewerStringId.PrintDialogTitle, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogTitle },
				{ PdfViewerStringId.PrintDialogPrinterName, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrinterName },
				{ PdfViewerStringId.PrintDialogPrinterPreferences, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrinterPreferences },
				{ PdfViewerStringId.PrintDialogStatus, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogStatus },
				{ PdfViewerStringId.PrintDialogLocation, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogLocation },
				{ PdfViewerStringId.PrintDialogComment, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogComment },
				{ PdfViewerStringId.PrintDialogDocumentsInQueue, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogDocumentsInQueue },
				{ PdfViewerStringId.PrintDialogPrintingDpi,
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrintingDpi },
				{ PdfViewerStringId.PrintDialogNumberOfCopies, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogNumberOfCopies },
				{ PdfViewerStringId.PrintDialogCollate, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogCollate },

				{ PdfViewerStringId.PrintDialogPageRange, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageRange },
				{ PdfViewerStringId.PrintDialogPageRangeAll, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageRangeAll },
				{ PdfViewerStringId.PrintDialogPageRangeCurrent, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageRangeCurrent },
				{ PdfViewerStringId.PrintDialogPageRangePages, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageRangePages },
				{ PdfViewerStringId.PrintDialogPageRangePagesExample, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageRangePagesExample },

				{ PdfViewerStringId.PrintDialogPageSizing, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageSizing },
				{ PdfViewerStringId.PrintDialogPageSizingFit, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageSizingFit },
				{ PdfViewerStringId.PrintDialogPageSizingActualSize, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageSizingActualSize },
				{ PdfViewerStringId.PrintDialogPageSizingCustomScale, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPageSizingCustomScale },

				{ PdfViewerStringId.PrintDialogOrientation, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogOrientation },
				{ PdfViewerStringId.PrintDialogPaperSource, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPaperSource },
				{ PdfViewerStringId.PrintDialogFilePath, Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogFilePath },

				{ PdfViewerStringId.PrintDialogPrintToFile, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrintToFile },
				
				{ PdfViewerStringId.PrintFileFilterPRN, 
					$"{Resources.STR_DevExpressPdfViewerLocalizer_PrintFileFilter} (.prn)|*.prn" },

				{ PdfViewerStringId.PrintDialogPrintButtonCaption, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrintButtonCaption },

				{ PdfViewerStringId.PrintDialogPrintOrientationAuto, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrintOrientationAuto },
				{ PdfViewerStringId.PrintDialogPrintOrientationLandscape, 
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrintOrientationLandscape },
				{ PdfViewerStringId.PrintDialogPrintOrientationPortrait,
					Resources.STR_DevExpressPdfViewerLocalizer_PrintDialogPrintOrientationPortrait }
			};
			
			// Setting Active makes the DevExpress viewer ask this instance for its texts from now
			// on.
			Active = new DevExpressPdfViewerLocalizer();
		}

		// Forces the static constructor to be invoked.
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static void Initialize() {}
		
		/// <summary>
		/// A null result from the lookup falls through the ?? operator to the base DevExpress text.
		/// </summary>
		public override string GetLocalizedString(PdfViewerStringId id)
		{
			return LocalizedStrings.TryGetOrNull(id) ?? base.GetLocalizedString(id);
		}
		
		/// <summary>
		/// Shared by all instances, and written only in the static constructor.
		/// </summary>
		private static readonly Dictionary<PdfViewerStringId, string> LocalizedStrings;
	}
}

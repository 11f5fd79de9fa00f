// Stand-in for DevExpress.Xpf.PdfViewer and DevExpress.Xpf.Core (not served): the PDF viewer
// control that 012 prints through, its localizer and the theme manager. There is no PDF renderer:
// printing throws NotSupportedException.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Core
{
    public static class Theme
    {
        public const string VS2017DarkName = "VS2017Dark";
    }

    public static class ThemeManager
    {
        /// <summary>
        /// This only stores an inherited value and loads no theme resources, whereas the DevExpress
        /// ThemeManager applies the named theme to the element.
        /// </summary>
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetThemeName(DependencyObject element, string value) => element.SetValue(ThemeNameProperty, value);

        public static string GetThemeName(DependencyObject element) => (string)element.GetValue(ThemeNameProperty);
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public enum PdfViewerStringId
    {
        CancelButtonCaption,
        MessageDocumentHasNoPages,
        PrintDialogTitle,
        PrintDialogPrinterName,
        PrintDialogPrinterPreferences,
        PrintDialogStatus,
        PrintDialogLocation,
        PrintDialogComment,
        PrintDialogDocumentsInQueue,
        PrintDialogPrintingDpi,
        PrintDialogNumberOfCopies,
        PrintDialogCollate,
        PrintDialogOrientation,
        PrintDialogPageRange,
        PrintDialogPageRangeAll,
        PrintDialogPageRangeCurrent,
        PrintDialogPageRangePages,
        PrintDialogPageRangePagesExample,
        PrintDialogPageSizing,
        PrintDialogPageSizingFit,
        PrintDialogPageSizingActualSize,
        PrintDialogPageSizingCustomScale,
        PrintDialogPaperSource,
        PrintDialogFilePath,
        PrintDialogPrintToFile,
        PrintFileFilterPRN,
        PrintDialogPrintButtonCaption,
        PrintDialogPrintOrientationAuto,
        PrintDialogPrintOrientationLandscape,
        PrintDialogPrintOrientationPortrait
    }

    /// <summary>The viewer's texts; Active is the localizer the viewer asks.</summary>
    public class PdfViewerLocalizer
    {
        public static PdfViewerLocalizer Active { get; set; } = new PdfViewerLocalizer();

        /// <summary>
        /// Returns the identifier's name, such as "CancelButtonCaption", where the DevExpress
        /// localizer gives the caption text.
        /// </summary>
        public virtual string GetLocalizedString(PdfViewerStringId id)
        {
            return id.ToString();
        }
    }

    public class PdfViewerControl : Control
    {
        public object DocumentSource { get; set; }
        public bool AsyncDocumentLoad { get; set; }
        public bool ShowOpenFileOnStartScreen { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        public ICommand CloseDocumentCommand { get; set; }

        public void Print()
        {
            throw new NotSupportedException("The DevExpress PDF viewer stand-in cannot print.");
        }
    }
}

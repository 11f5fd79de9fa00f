/*
 * Renders a report view's printable controls into a PDF when the view is first loaded, then hands
 * the bytes, or the failure, to subscribers of PrintCompleted. OnLoaded runs ExportPdf once.
 * ExportPdf walks the visual tree through GetPrintableChildrens, wraps each control found in its
 * own landscape A4 link, merges the links into one document and exports it to a memory buffer.
 * Because the export runs from Loaded, no result appears until the view sits in a shown window.
 */
using DevExpress.Drawing.Printing;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Ralsavel.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Drawing = System.Drawing.Printing;

namespace ManagedReports.Counters
{
    public partial class PrintReportView : UserControl
    {
        public event EventHandler<PrintCompletedEventArgs> PrintCompleted;

        private readonly string _title;
        private bool _exported;

        public PrintReportView( string title )
        {
            // This is a static setting, so it changes sizing for every grid control in the
            // process, not just for this view.
            DataControlBase.AllowInfiniteGridSize = true;

            _title = title;

            InitializeComponent();

            Loaded += OnLoaded;
        }

        public PrintReportView()
            : this( string.Empty )
        {
        }
    
        private void ExportPdf()
        {
            Trace.Write();

            var rv = new PrintCompletedEventArgs();

            // Failures are stored in the event args rather than thrown, so PrintCompleted is
            // raised once per call whether the export succeeds or not.
            try
            {
                var links = new List<TemplatedLink>();

                foreach ( var itr in GetPrintableChildrens() )
                {
                    Trace.Write( itr.GetType().ToString() );

                    if ( itr is ChartControl c )
                    {
                        c.PrintOptions = new ChartPrintOptions { SizeMode = PrintSizeMode.Stretch };
                    }

                    var link = new PrintableControlLink( itr )
                    {
                        PaperKind = DXPaperKind.A4,
                        Landscape = true,
                        Margins = new Drawing.Margins( 0, 0, 0, 0 )
                    };
                    links.Add( link );
                }

                // The links are merged in the order they were found, depth first, so visual tree
                // order decides page order in the PDF.
                var compositeLink = new CompositeLink( links )
                {
                    PaperKind = DXPaperKind.A4,
                    Landscape = true
                };

                compositeLink.CreateDocument();

                PdfOptions.Update( compositeLink, _title );

                byte[] data;
                using ( var ms = new MemoryStream() )
                {
                    compositeLink.PrintingSystem.ExportToPdf( ms );
                    data = ms.ToArray();
                }

                rv.Data = data;
            }
            catch ( Exception ex )
            {
                rv.Exception = ex;
            }

            OnPrintCompleted( rv );
        }

        private void OnLoaded( object sender, RoutedEventArgs e )
        {
            Trace.Write();

            // Loaded can be raised again when the view is re-added to a tree; the flag keeps the
            // export to a single run.
            if ( _exported )
            {
                Trace.Assert( false );
                return;
            }

            ExportPdf();
            _exported = true;
        }

        private void OnPrintCompleted( PrintCompletedEventArgs e )
        {
            if ( PrintCompleted != null )
            {
                PrintCompleted( this, e );
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first printable control on each branch. A printable
        /// control's own descendants are never searched, so a chart inside a printable grid yields
        /// only the grid.
        /// </summary>
        private void GetPrintableChildrens( DependencyObject d, List<IPrintableControl> result )
        {
            if ( result == null )
            {
                throw new ArgumentNullException();
            }

            int count = VisualTreeHelper.GetChildrenCount( d );
            for ( int i = 0; i < count; i++ )
            {
                DependencyObject child = VisualTreeHelper.GetChild( d, i );

                if ( child is IPrintableControl p )
                {
                    result.Add( p );
                    continue;
                }

                GetPrintableChildrens( child, result );
            }
        }

        private List<IPrintableControl> GetPrintableChildrens()
        {
            var rv = new List<IPrintableControl>();

            GetPrintableChildrens( this, rv );

            return rv;
        }
    }
}

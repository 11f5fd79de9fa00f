/*
 * Bundles the counters, report configuration and start and end dates that together form the input
 * for rendering one report.
 */
using System.Collections.Generic;
using Clt.VcaCounters;
using ManagedReports.Counters;

namespace CYNOTECManagedReports
{
    // Data to render a report
    public class ReportData
    {
        public List<Counter> Counters { get; set; }

        public ReportConfiguration Configuration { get; set; }

        public System.DateTime StartDate { get; set; }

        public System.DateTime EndDate { get; set; }
    }
}

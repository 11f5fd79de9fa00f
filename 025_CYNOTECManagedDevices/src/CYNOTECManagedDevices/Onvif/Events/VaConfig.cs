/*
 * Wraps one video analytics configuration with its rules, kept in a dictionary keyed by string. It
 * also holds a cell layout and the column and row counts that callers set.
 */
using System.Collections.Generic;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Events
{
    internal class VaConfig
    {
        public VaConfig(VideoAnalyticsConfiguration configuration)
        {
            VideoAnalyticsConfiguration = configuration;
            Rules = new Dictionary<string, Rule>();
        }

        public CellLayout CellLayout { get; set; }

        public int Columns { get; set; }

        public int Rows { get; set; }

        public Dictionary<string, Rule> Rules { get; }

        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration { get; }
    }
}

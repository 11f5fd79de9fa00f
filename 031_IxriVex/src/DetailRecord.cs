/*
 * One timestamped row of string-keyed field values. Fields starts as an empty dictionary, not
 * null.
 */
using System;
using System.Collections.Generic;

namespace IxriVex
{
    public class DetailRecord
    {
        #region Public Properties

        public Dictionary<string, object> Fields { get; set; } = new Dictionary<string, object>();
        public DateTime Time { get; set; }

        #endregion Public Properties
    }
}

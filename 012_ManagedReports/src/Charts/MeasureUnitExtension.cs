/*
 * Extension method that gives the fixed TimeSpan length of a MeasureUnit; for example, Week is 7
 * days. Month has no entry, so GetLength(MeasureUnit.Month) throws KeyNotFoundException, and
 * callers must handle that unit separately.
 */
using System;
using System.Collections.Generic;


namespace ManagedReports.Charts
{
    public static class MeasureUnitExtension
    {
        private static readonly Dictionary<MeasureUnit, TimeSpan> MeasureUnitLength = new Dictionary<MeasureUnit, TimeSpan>()
        {            
            {MeasureUnit.Minute, TimeSpan.FromMinutes(1.0)},
            {MeasureUnit.Hour, TimeSpan.FromHours(1.0)},
            {MeasureUnit.Day, TimeSpan.FromDays(1.0)},
            {MeasureUnit.Week, TimeSpan.FromDays(7.0)},
        };

        public static TimeSpan GetLength(this MeasureUnit measureUnit)
        {
            return MeasureUnitLength[measureUnit];
        }
    }
}

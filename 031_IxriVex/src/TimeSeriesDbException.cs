using System;

namespace IxriVex
{
    public class TimeSeriesDbException : Exception
    {
        public TimeSeriesDbException(string message) : base(message)
        {
        }
    }
}

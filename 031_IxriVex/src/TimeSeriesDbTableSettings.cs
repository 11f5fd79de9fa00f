/*
 * Issues column names by joining FieldPrefix with a running counter.
 */
namespace IxriVex
{
    public class TimeSeriesDbTableSettings
    {
        #region Public Properties

        public string FieldPrefix { get; set; } = "F";

        public int FieldSequence { get; set; }

        #endregion Public Properties

        #region Public Methods

        public string GenerateColumnName()
        {
            // Pre-increments before formatting, so with the defaults the first name is "F1", then
            // "F2". FieldSequence holds the last number issued.
            return string.Format("{0}{1}", FieldPrefix, ++FieldSequence);
        }

        public TimeSeriesDbTableSettings Clone()
        {
            // The clone copies the prefix and counter, then numbers independently of the original.
            return (TimeSeriesDbTableSettings)MemberwiseClone();
        }

        #endregion Public Methods
    }
}

/*
 * Pairs a ValueId with its ValueText. The nested Fields class holds three constant names:
 * DatabaseUid, DbSchema and StartTime.
 */
namespace IxriVex
{
    public class DbValue
    {
        #region Public Classes

        public static class Fields
        {
            public const string DatabaseUid = "DatabaseUid";
            public const string DbSchema = "DbSchema";
            public const string StartTime = "StartTime";
        }

        #endregion Public Classes

        #region Public Properties

        public string ValueId { get; set; }
        public string ValueText { get; set; }

        #endregion Public Properties
    }
}

/*
 * Describes a database error by text, numeric code and critical flag. The two-argument constructor
 * sets the text and the critical flag but leaves ErrorCode at 0.
 */
namespace IxriVex
{
    public class DatabaseError
    {
        #region Public Constructors

        public DatabaseError()
        {
        }

        public DatabaseError(string errorText, bool isCritical)
        {
            ErrorText = errorText;
            IsCritical = isCritical;
        }

        #endregion Public Constructors

        #region Public Properties

        public int ErrorCode { get; set; }
        public string ErrorText { get; set; }
        public bool IsCritical { get; set; }

        #endregion Public Properties
    }
}

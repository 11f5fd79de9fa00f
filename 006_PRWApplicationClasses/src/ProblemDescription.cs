using System.Collections.ObjectModel;
using System.Linq;
using Properties = PRW.Application.Properties;

namespace PRW.Application.Classes
{
  /// <summary>
  /// One problem entry of the report: the survey path, error details and optional reproduction and
  /// solution notes.
  /// </summary>
  public class ProblemDescription
  {
    #region Fields

    private string _message;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ProblemDescription"/> class.
    /// </summary>
    public ProblemDescription()
    {
      Problem = new ObservableCollection<ProblemSource>();
      // "NA" is the placeholder for a missing message, and the Message setter maps null or
      // whitespace to it. Because of that, Message never returns null or blank.
      _message = "NA";
      // ErrorCode starts from a resource default but, unlike Message, accepts null or empty
      // afterwards.
      ErrorCode = Properties.Resources.FORMAT_STRING_DEFAULT_ErrorCode;
    }

    #endregion



    #region Properties

    /// <summary>
    /// Gets or sets the problem.
    /// </summary>
    /// <value>
    /// The description.
    /// </value>
    public ObservableCollection<ProblemSource> Problem { get; set; }


    /// <summary>
    /// Version
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    /// <value>
    /// The message.
    /// </value>
    public string Message
    {
      get { return _message; }
      set { _message = string.IsNullOrWhiteSpace(value) ? "NA" : value; }
    }

    /// <summary>
    /// Gets or sets the error code.
    /// </summary>
    /// <value>
    /// The error code.
    /// </value>
    public string ErrorCode { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [next button visibility].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [next button visibility]; otherwise, <c>false</c>.
    /// </value>
    public bool ProblemDescriptionNextButtonVisibility
    {
      get
      {
        // True once at least one source is on the path; throws if Problem has been set to null.
        return Problem.Any ();
      }
    }

    /// <summary>
    /// Gets a value indicating whether [is reproduce text].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [is reproduce text]; otherwise, <c>false</c>.
    /// </value>
    public bool IsReproduceText { get; set; }

    /// <summary>
    /// Gets or sets the reproduce text.
    /// </summary>
    /// <value>
    /// The reproduce text.
    /// </value>
    public string ReproduceText { get; set; }

    /// <summary>
    /// Gets a value indicating whether [is solution text].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [is solution text]; otherwise, <c>false</c>.
    /// </value>
    public bool IsSolutionText { get; set; }

    /// <summary>
    /// Gets or sets the solution text.
    /// </summary>
    /// <value>
    /// The solution text.
    /// </value>
    public string SolutionText { get; set; }

    /// <summary>
    /// Gets or sets the file path.
    /// </summary>
    /// <value>
    /// The file path.
    /// </value>
    public string FilePath { get; set; }

    #endregion
  }
}

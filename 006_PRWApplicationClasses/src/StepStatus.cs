namespace PRW.Application.Classes
{
  /// <summary>
  /// StepStatus represents statuses that may be assigned to wizard steps. 
  /// <para/>
  /// Step status normally represents validation status of required data fields within the step. If any of
  /// required fields of the step contains data that failes validation, the step's status should be set to
  /// StepSatus.Failure. In all good cases when all required fields of the step contain valid data, the step's
  /// status should be set to StepSatus.Success.
  /// </summary>
  public enum StepStatus
  {
    /// <summary>
    /// Validation is pending.
    /// </summary>
    Pending = 0x00,

    /// <summary>
    /// Validation succeeded.
    /// </summary>
    Success = 0x01,

    /// <summary>
    /// Validation failed.
    /// </summary>
    Failure = 0x02,
  }
}

namespace PRW.Application.Classes
{
  /// <summary>
  /// FinalizingWizardStatus represents statuses to be displayed to the user in Step#4 when the wizard is processing the report.
  /// </summary>
  public enum FinalizingWizardStatus
  {
    /// <summary>
    /// Preparing to process the report.
    /// </summary>
    Preparing = 0x00,

    /// <summary>
    /// Compressing the data to be sent.
    /// </summary>
    CompressingData = 0x01,

    /// <summary>
    /// Connection to the server.
    /// </summary>
    Connecting = 0x02,

    /// <summary>
    /// Transferring data to the server.
    /// </summary>
    TransferringData = 0x03,

    /// <summary>
    /// Operation completed successfully.
    /// </summary>
    Success = 0x04,

    /// <summary>
    /// Saving data into local directory.
    /// </summary>
    SavingData = 0x05,

    /// <summary>
    /// Error occured.
    /// </summary>
    Error = 0x0A,
  }
}

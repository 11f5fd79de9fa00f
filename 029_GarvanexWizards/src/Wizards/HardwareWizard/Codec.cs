namespace Garvanex.Wizards.Wizards.HardwareWizard
{
  /// <summary>
  /// Current known render/stream/decode codecs 
  /// </summary>
  public enum Codec
  {
    /// <summary>
    /// Resources has matching H264 and H265 column header texts.
    /// </summary>
    H264,

    H265,
  }
}

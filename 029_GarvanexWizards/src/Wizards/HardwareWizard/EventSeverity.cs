/*
 * Severity levels for log lines; LogView colours all except Default.
 */
namespace Garvanex.Wizards.Wizards.HardwareWizard
{
  public enum EventSeverity
  {
    Default,
    Trace,
    Info,
    Warning,
    Error
  }
}

/*
 * States a GPU can be in during testing. Each value is tied through Display to a resource key in
 * Resources, so the UI can show a localized name instead of the enum identifier.
 */
using System.ComponentModel.DataAnnotations;

using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
  public enum GpuStatus
  {
    [Display(Name = "GpuStatus_Unknown", ResourceType = typeof(Resources))]
    Unknown,

    [Display(Name = "GpuStatus_Passed", ResourceType = typeof(Resources))]
    Passed,

    [Display(Name = "GpuStatus_Failed", ResourceType = typeof(Resources))]
    Failed,

    [Display(Name = "GpuStatus_Unsupported", ResourceType = typeof(Resources))]
    Unsupported,

    /// <summary>
    /// The member is TestQueued but its resource key is GpuStatus_Queued, so a rename of either
    /// must keep the other matching.
    /// </summary>
    [Display(Name = "GpuStatus_Queued", ResourceType = typeof(Resources))]
    TestQueued,

    [Display(Name = "GpuStatus_Testing", ResourceType = typeof(Resources))]
    Testing,

    [Display(Name = "GpuStatus_Cancelled", ResourceType = typeof(Resources))]
    Cancelled,
  }
}

/*
 * Steps of the hardware wizard, each mapped by the View attribute to its view type with caching
 * enabled.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
  public enum HardwareWizardStepKind
  {
    [View(typeof(GpuViewView), Cache = true)]
    View,

    [View(typeof(GpuManageView), Cache = true)]
    Manage,

    [View(typeof(GpuTestView), Cache = true)]
    Test,

    [View(typeof(GpuTestProgressView), Cache = true)]
    TestProgress,
  }
}

namespace OnvifPluginHelpers
{
  using System;
  using Microsoft.Win32;

  /// <summary>
  /// Per-plug-in switches (trace, dump sizes) from HKLM\SOFTWARE\CYTETIX\RalsaVel\Server\ManagedDevices\Onvif\Plugins\&lt;id&gt;.
  /// Where there is no registry, or no such value, the default is returned.
  /// </summary>
  public static class RegistryHelper
  {
    internal const string PluginsKey = @"SOFTWARE\CYTETIX\RalsaVel\Server\ManagedDevices\Onvif\Plugins";

    public static int ReadValue(string id, string name, int defaultValue)
    {
      if (!OperatingSystem.IsWindows())
        return defaultValue;
      try
      {
        using (var key = Registry.LocalMachine.OpenSubKey(PluginsKey + @"\" + id))
        {
          object value = key?.GetValue(name);
          return value is int i ? i : value != null && int.TryParse(value.ToString(), out i) ? i : defaultValue;
        }
      }
      catch (Exception)
      {
        return defaultValue;
      }
    }
  }
}

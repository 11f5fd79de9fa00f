namespace OnvifPluginHelpers
{
  using System;
  using CYNOTECManagedDevices;

  /// <summary>
  /// Overloads for log lines without an exception; they log on channel -1 and do nothing when the
  /// callback is null.
  /// </summary>
  internal static partial class LogExtensions
  {
    public static void Trace(this IOnvifPluginCallBack callback, string format, params object[] objects)
    {
      callback.Trace((Exception)null, format, objects);
    }

    public static void Debug(this IOnvifPluginCallBack callback, string format, params object[] objects)
    {
      callback.Debug((Exception)null, format, objects);
    }

    public static void Info(this IOnvifPluginCallBack callback, string format, params object[] objects)
    {
      callback.Info((Exception)null, format, objects);
    }

    public static void Warning(this IOnvifPluginCallBack callback, string format, params object[] objects)
    {
      callback.Warning((Exception)null, format, objects);
    }

    public static void Error(this IOnvifPluginCallBack callback, string format, params object[] objects)
    {
      callback.Error((Exception)null, format, objects);
    }
  }
}

/*
 * Adds level-named logging shortcuts to IOnvifPluginCallBack; each one formats the message with
 * string.Format and forwards it, with the exception, to Log. Every level has an overload without a
 * channel, which passes -1, and one that takes an explicit channel id. A null callback makes every
 * call do nothing, so the plugin can call these through a Callback value that may be null.
 */
namespace OnvifPluginHelpers
{
  using System;
  using Microsoft.Win32;
  using CYNOTECManagedDevices;

  #region IOnvifPluginCallBack extension to print standard traces

  internal static partial class LogExtensions
  {

    #region Public methods

    /// <summary>
    /// format always goes through string.Format, even with no arguments, so a literal brace in a
    /// message must be doubled or a FormatException is thrown.
    /// </summary>
    public static void Trace(this IOnvifPluginCallBack callback, Exception exception, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(-1, Logging.LogLevel.Trace, exception, string.Format(format, objects));
    }

    /// <summary>
    /// The device uses the channel overloads in ActivateChannel and ProcessMetadata so that log
    /// entries carry the channel id.
    /// </summary>
    public static void Trace(this IOnvifPluginCallBack callback, Exception exception, int channelId, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(channelId, Logging.LogLevel.Trace, exception, string.Format(format, objects));
    }

    public static void Debug(this IOnvifPluginCallBack callback, Exception exception, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(-1, Logging.LogLevel.Debug, exception, string.Format(format, objects));
    }

    public static void Debug(this IOnvifPluginCallBack callback, Exception exception, int channelId, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(channelId, Logging.LogLevel.Debug, exception, string.Format(format, objects));
    }

    public static void Info(this IOnvifPluginCallBack callback, Exception exception, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(-1, Logging.LogLevel.Info, exception, string.Format(format, objects));
    }

    public static void Info(this IOnvifPluginCallBack callback, Exception exception, int channelId, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(channelId, Logging.LogLevel.Info, exception, string.Format(format, objects));
    }

    /// <summary>
    /// The exception argument is passed to Log unchanged; the device passes the caught parsing
    /// exception through the Warning overloads.
    /// </summary>
    public static void Warning(this IOnvifPluginCallBack callback, Exception exception, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(-1, Logging.LogLevel.Warning, exception, string.Format(format, objects));
    }

    public static void Warning(this IOnvifPluginCallBack callback, Exception exception, int channelId, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(channelId, Logging.LogLevel.Warning, exception, string.Format(format, objects));
    }

    public static void Error(this IOnvifPluginCallBack callback, Exception exception, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(-1, Logging.LogLevel.Error, exception, string.Format(format, objects));
    }

    public static void Error(this IOnvifPluginCallBack callback, Exception exception, int channelId, string format, params object[] objects)
    {
      if (null != callback)
        callback.Log(channelId, Logging.LogLevel.Error, exception, string.Format(format, objects));
    }

    #endregion

  }

  #endregion

}

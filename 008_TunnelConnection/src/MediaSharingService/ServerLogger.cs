/*
 * Adapts the shared ILogger interface to an NLog logger for this class: Info writes at Info level,
 * while Error and all three LogMessage overloads write the message at Error level.
 */
using System.Net;
using MediaSharingServiceShared.Helpers;
using NLog;

namespace MediaSharingService;

public class ServerLogger : MediaSharingServiceShared.Helpers.ILogger
{
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public void Info(string text)
    {
        _logger.Info(text);
    }

    public void Error(string text)
    {
        _logger.Error(text);
    }

    public void LogMessage(string customerId, EndPoint endpoint, string message)
    {
        _logger.Error(message);
    }

    public void LogMessage(string customerId, string ipAddress, string message)
    {
        _logger.Error(message);
    }

    public void LogMessage(string message)
    {
        _logger.Error(message);
    }
}

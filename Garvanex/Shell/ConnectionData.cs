using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml.Serialization;
using CYNOTEC;

namespace Garvanex.Shell
{
    public enum ConnectionType
    {
        Direct = 0,
        Cloud = 1
    }

    /// <summary>A server the client connects to, as the user keeps it in the connection list. The password is not saved.</summary>
    public class ConnectionData
    {
        public string Name { get; set; }
        public string Host { get; set; }
        public string User { get; set; }
        public string ServerName { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public string CloudServerId { get; set; }

        [XmlIgnore]
        public string Password { get; set; }

        public ConnectionData Clone()
        {
            return (ConnectionData)MemberwiseClone();
        }

        /// <summary>Takes the server a cloud connection leads to: through the relay host, under the server's cloud id.</summary>
        public void ReadFrom(CloudConnectionData cloudConnectionData)
        {
            ConnectionType = ConnectionType.Cloud;
            Host = cloudConnectionData.RelayHost;
            CloudServerId = cloudConnectionData.ServerId;
            ServerName = cloudConnectionData.ServerName;
            Name = cloudConnectionData.ServerName ?? Name;
            User = cloudConnectionData.User ?? User;
        }

        /// <summary>Whether both lead to the same server as the same user.</summary>
        public static bool IsSameTarget(ConnectionData a, ConnectionData b)
        {
            if (a == null || b == null)
                return false;
            return a.ConnectionType == b.ConnectionType &&
                   string.Equals(a.Host ?? a.ServerName, b.Host ?? b.ServerName, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(a.User, b.User, StringComparison.OrdinalIgnoreCase) &&
                   (a.ConnectionType != ConnectionType.Cloud || a.CloudServerId == b.CloudServerId);
        }
    }

    /// <summary>The settings the client programs share: the user's list of connections.</summary>
    public sealed class SharedSettings : ApplicationSettingsBase
    {
        private static readonly SharedSettings DefaultInstance = (SharedSettings)Synchronized(new SharedSettings());

        public static SharedSettings Default => DefaultInstance;

        [UserScopedSetting]
        public List<ConnectionData> Connections
        {
            get { return (List<ConnectionData>)this["Connections"]; }
            set { this["Connections"] = value; }
        }
    }
}

namespace Garvanex.Shell.Helpers
{
    /// <summary>The server keeps times in UTC; the UI shows them in the user's local time.</summary>
    public static class ConversionHelpers
    {
        public static DateTime FromServerToUiTime(this DateTime serverTime)
        {
            return DateTime.SpecifyKind(serverTime, DateTimeKind.Utc).ToLocalTime();
        }

        public static DateTime FromUiToServerTime(this DateTime uiTime)
        {
            return DateTime.SpecifyKind(uiTime.Kind == DateTimeKind.Utc ? uiTime.ToLocalTime() : uiTime, DateTimeKind.Local).ToUniversalTime();
        }

        /// <summary>A result code, or null for success (0).</summary>
        public static int? ConvertToNullableResult(int hResult)
        {
            return hResult == 0 ? null : hResult;
        }
    }
}

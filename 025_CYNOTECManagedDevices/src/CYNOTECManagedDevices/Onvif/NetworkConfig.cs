/*
 * Holds the address and credentials of one device connection and builds its service addresses from
 * them.
 */
using System;
using System.Diagnostics;
using System.Runtime.Caching;


namespace CYNOTECManagedDevices.Onvif
{
    [DebuggerDisplay("Host = {Host}, Port = {Port}, Username = {Username}, Password = {Password}")]
    internal class NetworkConfig
    {
        public NetworkConfig(string host, int port, string username, string password, bool isHttps)
        {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
            IsHttps = isHttps;
            Uri = new UriBuilder(isHttps ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, host, port).Uri;
        }

        public string Host { get; }
        public bool IsHttps { get; }
        public string Password { get; }
        public int Port { get; }
        public string Username { get; }
        public Uri Uri { get; }

        public string GetHostLogString()
        {
            return string.Format("{0}:{1}", Host, Port);
        }

        public Uri GetServiceUri(string relativeUri)
        {
            return new Uri(Uri, relativeUri);
        }

        /// <summary>
        /// Compares every constructor input with ordinal string equality; Uri is derived from them
        /// and so is not compared. A null other throws NullReferenceException.
        /// </summary>
        public bool IsEqual(NetworkConfig other)
        {
            return Host == other.Host &&
                   Port == other.Port &&
                   IsHttps == other.IsHttps &&
                   Username == other.Username &&
                   Password == other.Password;
        }
    }

}

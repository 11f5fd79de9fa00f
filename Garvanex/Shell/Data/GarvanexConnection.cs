using System;
using System.Threading;
using System.Threading.Tasks;
using CentralServer;
using CYNOTEC;

namespace Garvanex.Data
{
    public enum ConnectionState
    {
        Disconnected = 0,
        Connecting = 1,
        Ready = 2
    }

    /// <summary>What the connection holds in a state: the signed-in session, or null.</summary>
    public class ConnectionStateInfo
    {
        public ConnectionStateInfo(AdminSession adminSession)
        {
            AdminSession = adminSession;
        }

        public AdminSession AdminSession { get; private set; }
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ConnectionState connectionState, ConnectionStateInfo state)
        {
            ConnectionState = connectionState;
            State = state;
        }

        public ConnectionState ConnectionState { get; private set; }
        public ConnectionStateInfo State { get; private set; }
    }

    /// <summary>The sign-in of a connection, for those that open their own sessions with the same server (the backup engine).</summary>
    public class ConnectionArgs
    {
        private readonly CloudConnectionData _cloudConnectionData;

        public ConnectionArgs(string host, string username, string password, string twoFactorAuthToken, CloudConnectionData cloudConnectionData)
        {
            Host = host;
            Username = username;
            Password = password;
            TwoFactorAuthToken = twoFactorAuthToken;
            _cloudConnectionData = cloudConnectionData;
        }

        public string Host { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public string TwoFactorAuthToken { get; private set; }

        public CloudConnectionData GetCloudConnectionData()
        {
            return _cloudConnectionData;
        }
    }

    /// <summary>
    /// The client's connection to the central server. Once signed in it checks the server every KeepAliveInterval; when
    /// the server stops answering the state goes to Connecting and the connection signs in again until the server is
    /// back (Ready with a new session) or refuses the sign-in (Ready without a session).
    /// </summary>
    public sealed class GarvanexConnection : IDisposable
    {
        private readonly object _lock = new object();
        private readonly object _keepAlive = new object();
        private Timer _timer;
        private AdminSession _session;
        private ConnectionState _state;
        private string _host;
        private string _user;
        private string _password;
        private string _twoFactorAuthToken;
        private bool _disposed;

        private GarvanexConnection(string host, string user, string password, string twoFactorAuthToken, bool isPersistent)
        {
            _host = host;
            _user = user;
            _password = password;
            _twoFactorAuthToken = twoFactorAuthToken;
            IsPersistent = isPersistent;
            DataManager = new DataManager(this);
        }

        /// <summary>How often the connection checks the server, in milliseconds.</summary>
        public static int KeepAliveInterval { get; set; } = 2000;

        public bool IsPersistent { get; private set; }

        public DataManager DataManager { get; private set; }

        public ConnectionState ConnectionState => _state;

        public AdminSession AdminSession => _session;

        /// <summary>Whether the connection was made with a host, a user and a password to sign in with.</summary>
        public bool HasCredentials => !string.IsNullOrEmpty(_host) && !string.IsNullOrEmpty(_user) && _password != null;

        public CloudConnectionData CloudConnectionData { get; set; }

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        /// <summary>A connection that is not signed in yet; ConnectAsync (or ConsoleApplication.Login) signs it in.</summary>
        public static Task<GarvanexConnection> CreateConnectionAsync(string server, string user, string password, string twoFactorAuthToken, bool isPersistent)
        {
            return Task.FromResult(new GarvanexConnection(server, user, password, twoFactorAuthToken, isPersistent));
        }

        /// <summary>Signs in at the host; throws CSException when the server is not reached or refuses the sign-in.</summary>
        public async Task ConnectAsync(string host, string user, string password, string twoFactorAuthToken)
        {
            SetState(ConnectionState.Connecting, null);
            AdminSession session;
            try
            {
                session = await Task.Run(() => AdminSession.Connect(host, user, password, twoFactorAuthToken));
            }
            catch
            {
                SetState(ConnectionState.Disconnected, null);
                throw;
            }
            lock (_lock)
            {
                _host = host;
                _user = user;
                _password = password;
                _twoFactorAuthToken = twoFactorAuthToken;
                _timer?.Dispose();
                _timer = new Timer(KeepAlive, null, KeepAliveInterval, KeepAliveInterval);
            }
            SetState(ConnectionState.Ready, session);
        }

        public Task ConnectAsync()
        {
            return ConnectAsync(_host, _user, _password, _twoFactorAuthToken);
        }

        public ConnectionArgs GetConnectionArgs()
        {
            return new ConnectionArgs(_host, _user, _password, _twoFactorAuthToken, CloudConnectionData);
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
                _timer?.Dispose();
                _timer = null;
            }
            _session?.Dispose();
            SetState(ConnectionState.Disconnected, null);
        }

        /// <summary>Tells the connection that its session no longer reaches the server; it signs in again.</summary>
        public void ConnectionLost(AdminSession session)
        {
            if (ReferenceEquals(_session, session) && _state == ConnectionState.Ready)
                SetState(ConnectionState.Connecting, null);
        }

        private void KeepAlive(object state)
        {
            if (!Monitor.TryEnter(_keepAlive))
                return;
            try
            {
                if (_disposed)
                    return;
                if (_state == ConnectionState.Ready && _session != null)
                {
                    try
                    {
                        _session.Ping();
                        return;
                    }
                    catch (CSException)
                    {
                        SetState(ConnectionState.Connecting, null);
                    }
                }
                if (_state != ConnectionState.Connecting)
                    return;
                try
                {
                    SetState(ConnectionState.Ready, AdminSession.Connect(_host, _user, _password, _twoFactorAuthToken));
                }
                catch (CSException e) when (e.HResult == CSException.E_LOGON_FAILURE)
                {
                    SetState(ConnectionState.Ready, null);
                }
                catch (CSException)
                {
                }
            }
            finally
            {
                Monitor.Exit(_keepAlive);
            }
        }

        private void SetState(ConnectionState state, AdminSession session)
        {
            lock (_lock)
            {
                if (_state == state && ReferenceEquals(_session, session))
                    return;
                _state = state;
                _session = session;
            }
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(state, new ConnectionStateInfo(session)));
        }
    }

    /// <summary>Runs calls on the connection's session away from the UI thread, once the connection is ready.</summary>
    public class DataManager
    {
        private readonly GarvanexConnection _connection;

        public DataManager(GarvanexConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Runs the call once the connection is ready; when the server is found gone, the connection goes to Connecting
        /// and the call runs again once it is back.
        /// </summary>
        public async Task<T> DoAsync<T>(Func<AdminSession, T> call)
        {
            while (true)
            {
                var session = await WaitForSessionAsync();
                try
                {
                    return await Task.Run(() => call(session));
                }
                catch (CSException e) when (e.HResult == CSException.E_HOST_NOT_FOUND)
                {
                    _connection.ConnectionLost(session);
                }
            }
        }

        private Task<AdminSession> WaitForSessionAsync()
        {
            var completion = new TaskCompletionSource<AdminSession>();
            EventHandler<ConnectionStateChangedEventArgs> handler = null;
            handler = (s, e) =>
            {
                if (e.ConnectionState == ConnectionState.Connecting)
                    return;
                _connection.ConnectionStateChanged -= handler;
                if (e.ConnectionState == ConnectionState.Ready && e.State.AdminSession != null)
                    completion.TrySetResult(e.State.AdminSession);
                else
                    completion.TrySetException(new CSException(CSException.E_ACCESSDENIED));
            };
            _connection.ConnectionStateChanged += handler;
            var state = _connection.ConnectionState;
            var session = _connection.AdminSession;
            if (state != ConnectionState.Connecting)
                handler(_connection, new ConnectionStateChangedEventArgs(state, new ConnectionStateInfo(session)));
            return completion.Task;
        }
    }
}

using System;
using System.Data.Common;
using System.Threading;
using NLog;

namespace CYNOTECManagedDatabases.Data
{
    /// <summary>
    /// Gives each object an NLog logger named after its own type.
    /// </summary>
    public abstract class LoggableObject
    {
        private Logger _logger;

        protected Logger Logger => _logger ??= LogManager.GetLogger(GetType().FullName);
    }

    public enum LockMode
    {
        Read,
        Write,
        Upgradeable
    }

    /// <summary>
    /// A connection whose running command another thread may be able to abort.
    /// </summary>
    public interface IExtendedConnection : IDisposable
    {
        DbConnection Connection { get; }

        bool IsAbortable { get; }

        void Abort();
    }

    /// <summary>
    /// The live session a database keeps while it is connected.
    /// </summary>
    public interface ISession
    {
        IDbFactory Factory { get; }

        CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// The plain wrapper for backends whose commands cannot be aborted.
    /// </summary>
    internal class ExtendedConnection : IExtendedConnection
    {
        public ExtendedConnection(DbConnection connection)
        {
            Connection = connection;
        }

        public DbConnection Connection { get; }

        public bool IsAbortable => false;

        public void Abort()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}

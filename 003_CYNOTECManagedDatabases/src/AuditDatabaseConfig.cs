/*
 * Holds the audit settings taken from an AuditConfiguration: retention limits, connection string,
 * database type and, when built from a DatabaseConfiguration, the system id. A
 * DatabaseConfiguration is first deserialized into an AuditConfiguration. A command request uses
 * its embedded configuration and leaves SystemId unset.
 */
using CYNOTECManagedDatabases.Serialization;

namespace CYNOTECManagedDatabases
{
    public class AuditDatabaseConfig
    {
        public int MaxDaysToKeep { get; set; }

        public long MaxRecordsToKeep { get; set; }

        public string ConnectionString { get; set; }

        public DatabaseType DatabaseType { get; set; }

        public string SystemId { get; set; }


        public AuditDatabaseConfig(AuditConfiguration auditConfiguration)
        {
            MaxDaysToKeep = auditConfiguration.MaxDaysToKeep;

            MaxRecordsToKeep = auditConfiguration.MaxRecordsToKeep;

            ConnectionString = auditConfiguration.ConnectionString;

            DatabaseType = auditConfiguration.DatabaseType;
        }

        /// <summary>
        /// ConfigurationData is deserialized and copied first; SystemId is then taken from the
        /// outer configuration.
        /// </summary>
        public AuditDatabaseConfig(DatabaseConfiguration databaseConfiguration)
            : this(Serializer.Deserialize<AuditConfiguration>(databaseConfiguration.ConfigurationData))
        {
            SystemId = databaseConfiguration.SystemId;
        }

        public AuditDatabaseConfig(AuditCommandRequest request)
            : this(request.Configuration)
        {
        }
    }
}

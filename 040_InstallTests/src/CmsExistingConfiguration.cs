/*
 * Inspects an install folder for an earlier server's SQLite databases and decides whether the
 * package being installed can upgrade them. Detect first fills the shared Databases table. It
 * reads registry values under CentralKey, trying the package's registry view and then the opposite
 * one, and otherwise falls back to fixed file names in a Config subfolder. It then reads each
 * found file's schema version, checks whether the local configuration database is clean, and
 * applies per-package-type version ranges to set IsDetected and IsValid. Info and Caption are
 * rebuilt at the end as the text shown to the user.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Garvanex.Infrastructure.Setup;
using Garvanex.Infrastructure.Utililities;
using InstallHelpers;
using Microsoft.Win32;
using System;

namespace Install.Tests
{
    public class CmsExistingConfiguration : ExistingConfiguration
    {
        public CmsExistingConfiguration()
        {
            // A fresh instance reports undetected and invalid with empty texts. Detect only ever
            // sets IsDetected to true, never back to false.
            IsDetected = false;
            IsValid = false;
            Info = "";
            Caption = "";
        }

        /// <summary>
        /// One member per database the server keeps; each is a key of Databases.
        /// </summary>
        public enum DbFileType
        {
            LocalConfig,
            Config,
            Events,
            LocalAudit,
            Audit,
            Vca,
            Tags,
            Cloud
        }

        /// <summary>
        /// Per-database record. The readonly fields fix which file and registry value it stands
        /// for, and every other field is refilled by each lookup pass.
        /// </summary>
        public class DbFile
        {
            public readonly DbFileType DbFileType;
            /// <summary>
            /// Name of the registry value under CentralKey that holds this database's file name.
            /// </summary>
            public readonly string Registry;
            /// <summary>
            /// File name used when the database is looked for in the Config folder instead of
            /// through the registry.
            /// </summary>
            public readonly string TemplateName;
            public bool FileExists;
            public string FileName;
            public bool IsClean;
            public string Path;
            public bool RegistryExists;
            public RegistryView RegistryView;

            /// <summary>
            /// Schema version read by Detect: 0 until read, and -1 when reading fails.
            /// </summary>
            public int Version;

            public DbFile(DbFileType fileType, string template, string registry)
            {
                DbFileType = fileType;
                TemplateName = template;
                Registry = registry;
            }

            /// <summary>
            /// Clears every lookup result so that a pass over the registry or the Config folder
            /// never keeps values from an earlier pass or another registry view.
            /// </summary>
            public void Reset()
            {
                RegistryView = RegistryView.Default;
                RegistryExists = false;
                FileExists = false;
                FileName = null;
                Path = null;
                IsClean = false;
                Version = 0;
            }
        }

        public RegistryView CurrentView { get { return _currentView; } }
        public const string CentralKey = @"SOFTWARE\CYTETIX\LuxRiot\Server\Central";
        /// <summary>
        /// Shared table that both lookup methods and Detect change in place; its entries are
        /// created once per instance and reset, never replaced.
        /// </summary>
        public readonly Dictionary<DbFileType, DbFile> Databases 
            = new Dictionary<DbFileType, DbFile>()
                {
                    { DbFileType.LocalConfig, new DbFile(DbFileType.LocalConfig, "CYNOTECLocalConfig.db"               , "Local Configuration DB") },
                    { DbFileType.Config     , new DbFile(DbFileType.Config     , "CYNOTECConfig.db"                    , "Configuration DB") },
                    { DbFileType.Events     , new DbFile(DbFileType.Events     , "CYNOTECEvents.db"                    , "Events DB") },
                    { DbFileType.LocalAudit , new DbFile(DbFileType.LocalAudit , "CYNOTECLocalAudit.db"                , "Local Audit DB") },
                    { DbFileType.Audit      , new DbFile(DbFileType.Audit      , "CYNOTECAggregatedAudit.db"           , "Global Audit DB") },
                    { DbFileType.Vca        , new DbFile(DbFileType.Vca        , "VMSVCA.db"                       , "VCA DB") },
                    { DbFileType.Tags       , new DbFile(DbFileType.Tags       , "CYNOTECTag.db"                       , "Tags DB") },                    
                    { DbFileType.Cloud      , new DbFile(DbFileType.Cloud      , "CYNOTECCloud.db"                     , "Cloud DB") },
                };

        private RegistryView _currentView;
        public bool HasConfig;
        public bool HasRegistry;

        private string _path;
        public string WorkingFolder { get { return _path; } }


        /// <summary>
        /// Must run before Databases, HasConfig or HasRegistry are read. The registry view chosen
        /// here is also the first view GetConfigFromRegistry tries.
        /// </summary>
        public override void Detect(string path, PackageInfo info)
        {
            _path = path;
            _currentView = info.Platform == Platform.x86 ? RegistryView.Registry32 : 
                info.Platform == Platform.x64 ? RegistryView.Registry64 : RegistryView.Default;

            // A new install needs no existing data, so it is reported as detected and valid
            // without any lookup; Info and Caption then keep their previous values.
            if (info.InstallMode == InstallMode.NewInstall)
            {
                IsDetected = true;
                IsValid = true;
                HasConfig = false;
                HasRegistry = false;
                return;
            }

            // The registry is preferred. The Config folder is searched only when neither registry
            // view has a LocalConfig value.
            if (GetConfigFromRegistry(path, info))
            {
                IsDetected = true;
                HasRegistry = true;
            }
            else if (LookupInConfig(path))
            {
                IsDetected = true;
                HasConfig = true;
            }

            if (!IsDetected)
                return;

            // IsDbClean returns false when the file cannot be read, so an unreadable local
            // configuration counts as not clean.
            if (Databases[DbFileType.LocalConfig].FileExists)
            {
                Databases[DbFileType.LocalConfig].IsClean = IsDbClean(Databases[DbFileType.LocalConfig].Path);
            }

            // GetDbVersion returns -1 on any read error, which lies below the lower bound of every
            // range checked further down.
            if (Databases[DbFileType.Config].FileExists)
            {
                Databases[DbFileType.Config].Version = GetDbVersion(Databases[DbFileType.Config].Path);
            }

            if (Databases[DbFileType.Events].FileExists)
            {
                Databases[DbFileType.Events].Version = GetDbVersion(Databases[DbFileType.Events].Path);
            }

            if (Databases[DbFileType.Tags].FileExists)
            {
                Databases[DbFileType.Tags].Version = GetDbVersion(Databases[DbFileType.Tags].Path);
            }

            if (Databases[DbFileType.Cloud].FileExists)
            {
                Databases[DbFileType.Cloud].Version = GetDbVersion(Databases[DbFileType.Cloud].Path);
            }

            if (Databases[DbFileType.Audit].FileExists)
            {
                Databases[DbFileType.Audit].Version = GetDbVersion(Databases[DbFileType.Audit].Path);
            }

            if (Databases[DbFileType.LocalAudit].FileExists)
            {
                Databases[DbFileType.LocalAudit].Version = GetDbVersion(Databases[DbFileType.LocalAudit].Path);
            }

            if (Databases[DbFileType.Vca].FileExists)
            {
                Databases[DbFileType.Vca].Version = GetDbVersion(Databases[DbFileType.Vca].Path);
            }

            // For any other package type no version rule applies and IsValid is left unchanged.
            switch (info.PackageType)
            {
                case "Central":
                case "Standalone":
                    // Only this check can raise IsValid; the optional databases below can only
                    // lower it. Example: Config version 60 with a local config that is not clean
                    // gives true, and an Events version of 11 then turns it back to false.
                    if (Databases[DbFileType.Config].FileExists && Databases[DbFileType.LocalConfig].FileExists)
                    {
                        IsDetected = true;
                        if (Databases[DbFileType.Config].Version >= 52
                            && Databases[DbFileType.Config].Version <= 170
                            && Databases[DbFileType.LocalConfig].IsClean == false)
                        {
                            IsValid = true;
                        }
                    }

                    // Optional databases are checked only when their file exists, so a missing
                    // file never blocks the upgrade.
                    if (Databases[DbFileType.Events].FileExists)
                    {
                        if (Databases[DbFileType.Events].Version < 2 || Databases[DbFileType.Events].Version > 10)
                        {
                            IsValid = false;
                        }
                    }

                    if (Databases[DbFileType.Tags].FileExists)
                    {
                        if (Databases[DbFileType.Tags].Version < 1 || Databases[DbFileType.Tags].Version > 2)
                        {
                            IsValid = false;
                        }
                    }

                    if (Databases[DbFileType.Cloud].FileExists)
                    {
                        if (Databases[DbFileType.Cloud].Version < 1 || Databases[DbFileType.Cloud].Version > 3)
                        {
                            IsValid = false;
                        }
                    }

                    if (Databases[DbFileType.Audit].FileExists)
                    {
                        if (Databases[DbFileType.Audit].Version < 6 || Databases[DbFileType.Audit].Version > 8)
                        {
                            IsValid = false;
                        }
                    }

                    if (Databases[DbFileType.Vca].FileExists)
                    {
                        if (Databases[DbFileType.Vca].Version < 3 || Databases[DbFileType.Vca].Version > 3) //1.9.5
                        {
                            IsValid = false;
                        }
                    }
                    break;
                case "Recording":
                    // A recording server is valid in two cases. Either it is a clean install with
                    // no shared Config database, or its local config is not clean and its Config
                    // version lies in 52..170.
                    if (Databases[DbFileType.LocalConfig].FileExists) 
                    {
                        IsDetected = true;
                        if (Databases[DbFileType.LocalConfig].IsClean
                            && !Databases[DbFileType.Config].FileExists)
                        {
                            IsValid = true;
                        }
                        if (Databases[DbFileType.LocalConfig].IsClean == false
                            && Databases[DbFileType.Config].FileExists
                            && Databases[DbFileType.Config].Version >= 52
                            && Databases[DbFileType.Config].Version <= 170)
                        {
                            IsValid = true;
                        }
                    }

                    if (Databases[DbFileType.Events].FileExists)
                    {
                        if (Databases[DbFileType.Events].Version < 2 || Databases[DbFileType.Events].Version > 10)
                        {
                            IsValid = false;
                        }
                    }

                    if (Databases[DbFileType.Tags].FileExists)
                    {
                        if (Databases[DbFileType.Tags].Version < 1 || Databases[DbFileType.Tags].Version > 2)
                        {
                            IsValid = false;
                        }
                    }

                    // Recording packages check the local audit database instead of the aggregated
                    // one, and skip the Cloud and VCA checks.
                    if (Databases[DbFileType.LocalAudit].FileExists)
                    {
                        if (Databases[DbFileType.LocalAudit].Version < 6 || Databases[DbFileType.LocalAudit].Version > 8)
                        {
                            IsValid = false;
                        }
                    }
                    break;
            }

            // User viewable results.
            Info = IsDetected
                ? string.Join(Environment.NewLine, new[] { string.Format("Existing server's database detected. {0}.", IsValid ? "Is valid for upgrade" : "Is not valid for upgrade")})
                : string.Join(Environment.NewLine, new[] { "Nothing detected" });

            Caption = IsDetected ? "Product configuration found" : "";
        }

        /// <summary>
        /// Returns true as soon as either view yields a LocalConfig registry value. Each attempt
        /// resets all entries, so after a failed fallback Databases reflects the last view tried.
        /// With RegistryView.Default there is no opposite view, so only one attempt is made.
        /// </summary>
        private bool GetConfigFromRegistry(string path, PackageInfo info)
        {
            var registryViewToUse = _currentView;

            if (TryReadRegistgryConfig(path, registryViewToUse))
                return true;
            if (_currentView == RegistryView.Default)
                return false;
            // on x64 it seems some things are still stuffed in the x86 hive.
            registryViewToUse = _currentView == RegistryView.Registry32 ? RegistryView.Registry64 : RegistryView.Registry32;
            return TryReadRegistgryConfig(path, registryViewToUse);
        }

        /// <summary>
        /// Fills every entry from the LocalMachine hive and combines each file name with path.
        /// Success depends only on the LocalConfig value existing, not on its file being present.
        /// </summary>
        private bool TryReadRegistgryConfig(string path, RegistryView registryView)
        {
            foreach (var item in Databases)
            {
                item.Value.Reset();   

                string fileName;
                item.Value.RegistryExists = Misc.TryGetRegistryValue(RegistryHive.LocalMachine, CentralKey, item.Value.Registry, registryView, out fileName);
                item.Value.FileName = fileName;
                item.Value.RegistryView = registryView;

                if (!item.Value.RegistryExists)
                {
                    item.Value.Path = null;
                    item.Value.FileExists = false;
                }
                else
                {
                    item.Value.Path = Path.Combine(path, fileName);
                    item.Value.FileExists = File.Exists(item.Value.Path);
                }
            }
            return Databases[DbFileType.LocalConfig].RegistryExists;
        }

        /// <summary>
        /// Reads DbVersion from DBDetails over a read-only connection, giving -1 when no value
        /// comes back or any error occurs.
        /// </summary>
        private static int GetDbVersion_old(FileSystemInfo file)
        {
            try
            {
                using (var con = new SQLiteConnection(string.Format("Data Source={0};Read Only=True", file.FullName)))
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand("SELECT DbVersion FROM DBDetails", con))
                    {
                        object res = cmd.ExecuteScalar();
                        return res != null ? Convert.ToInt32(res) : -1;
                    }
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Passes the absolute path to DbHelper. Any exception, including one thrown while building
        /// that path, becomes -1.
        /// </summary>
        private static int GetDbVersion(string file)
        {
            try
            {
                return DbHelper.GetDbVersion(new FileInfo(file).FullName);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        
        /// <summary>
        /// Treats the database as clean when the first ResourceId in ServerConfiguration is 0. A
        /// missing row or any error counts as not clean.
        /// </summary>
        private static bool IsDbClean_old(FileSystemInfo file)
        {
            try
            {
                using (var con = new SQLiteConnection(string.Format("Data Source={0};Read Only=True", file.FullName)))
                {
                    con.Open();
                
                    using (var cmd = new SQLiteCommand("SELECT ResourceId FROM ServerConfiguration", con))
                    {
                        object res = cmd.ExecuteScalar();
                        return (res != null && Convert.ToInt32(res) == 0);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clean means DbHelper reports 0; an exception gives false, which counts as not clean.
        /// </summary>
        private static bool IsDbClean(string file)
        {
            try
            {
                return DbHelper.IsDbClean(new FileInfo(file).FullName) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fallback lookup when the registry has no entry. Every database is expected at
        /// path\Config\TemplateName, and only the LocalConfig file's presence decides success.
        /// </summary>
        private bool LookupInConfig(string path)
        {
            foreach (var item in Databases)
            {
                item.Value.Reset();
                item.Value.FileName = item.Value.TemplateName;
                var configPath = string.Format(@"{0}\Config\{1}", path, item.Value.TemplateName);
                item.Value.Path = configPath;
                item.Value.FileExists = File.Exists(configPath);
            }
            return Databases[DbFileType.LocalConfig].FileExists;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Garvanex.Infrastructure.Setup
{
    public enum Platform
    {
        Unknown,
        x86,
        x64
    }

    /// <summary>How the installer was started (the bundle's INSTALLMODE): from its own wizard, as a fresh install
    /// that keeps nothing, or as an install onto existing configuration data.</summary>
    public enum InstallMode
    {
        GUI,
        NewInstall,
        ExistingData
    }

    /// <summary>The package being installed, or the one found installed.</summary>
    public class PackageInfo
    {
        public string Edition { get; set; }
        public string OldEdition { get; set; }
        public string PackageType { get; set; }
        public Version MsiVersion { get; set; }
        public Version BundleVersion { get; set; }
        public Platform Platform { get; set; }
        public bool HasLicense { get; set; }
        public InstallMode InstallMode { get; set; }
    }

    /// <summary>What the installer's prerequisite checks read from the bootstrapper application.</summary>
    public interface IDvrBootstrapperApplication
    {
        PackageInfo PackageInfo { get; }
        string ProgramData { get; }
        bool IgnoreExistingConfiguration { get; }
    }

    /// <summary>One prerequisite check: Run sets Passed and Message.</summary>
    public interface ITest
    {
        string Title { get; }
        string Message { get; }
        bool Passed { get; }
        void Run();
    }

    /// <summary>A list of prerequisite checks, created by type name and handed the application first.</summary>
    public interface ITestList
    {
        IDvrBootstrapperApplication Application { get; set; }
        IList<ITest> GenerateTests();
    }

    public abstract class TestList : ITestList
    {
        public IDvrBootstrapperApplication Application { get; set; }

        public abstract IList<ITest> GenerateTests();
    }

    /// <summary>A row of the component tree: a feature with its parent, caption and check state.</summary>
    public class ComponentGridItem
    {
        public ComponentGridItem(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
        public string ParentId { get; set; }
        public string Text { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsSelected { get; set; }
    }
}

namespace Garvanex.Infrastructure.Services
{
    /// <summary>The running product's service that shows an installer's progress.</summary>
    [ServiceContract]
    public interface IProgressNotificationService
    {
        [OperationContract(IsOneWay = true)]
        void NotifyProgress(int progress, string message);
    }
}

namespace Garvanex.Infrastructure.Logging
{
    /// <summary>A trace listener that hands each message, with its event type, to a delegate.</summary>
    public class DelegateTraceListener : System.Diagnostics.TraceListener
    {
        private readonly Action<System.Diagnostics.TraceEventType, string> _write;

        public DelegateTraceListener(Action<System.Diagnostics.TraceEventType, string> write)
        {
            _write = write;
        }

        public override void Write(string message)
        {
            WriteLine(message);
        }

        public override void WriteLine(string message)
        {
            if (Filter == null || Filter.ShouldTrace(null, "", System.Diagnostics.TraceEventType.Information, 0, message, null, null, null))
                _write(System.Diagnostics.TraceEventType.Information, message);
        }

        public override void TraceEvent(System.Diagnostics.TraceEventCache eventCache, string source, System.Diagnostics.TraceEventType eventType, int id, string message)
        {
            if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
                _write(eventType, message);
        }
    }
}

namespace Garvanex.Infrastructure.Security
{
    public static class CredUiHelper
    {
        /// <summary>The text as a read-only SecureString; null gives null.</summary>
        public static System.Security.SecureString StringToSecureString(string text)
        {
            if (text == null)
                return null;
            var result = new System.Security.SecureString();
            foreach (var c in text)
                result.AppendChar(c);
            result.MakeReadOnly();
            return result;
        }
    }
}

namespace Garvanex.Infrastructure.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>Whether the value has any of the flags set.</summary>
        public static bool HasAnyFlag(this Enum value, Enum flags)
        {
            return (Convert.ToUInt64(value) & Convert.ToUInt64(flags)) != 0;
        }
    }
}

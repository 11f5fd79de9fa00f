using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Garvanex.Infrastructure.Annotations
{
    /// <summary>Marks a type or member that is used only through reflection.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}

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

// Stand-in for the WiX v3 Burn engine: the bundle it runs, read from the two files a bundle carries for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BurnEngine
{
    /// <summary>
    /// A bundle: BurnManifest.xml (its identity, version and variables) and BootstrapperApplicationData.xml (the
    /// packages and features the bootstrapper application is shown), both in the bundle's folder.
    /// </summary>
    public class Bundle
    {
        public const string ApplicationDataFile = "BootstrapperApplicationData.xml";
        private static readonly XNamespace Ba = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

        /// <summary>
        /// Both files are read from a plain folder, whereas Burn takes its manifest from the
        /// container attached to the bundle executable and extracts the application data beside the
        /// bootstrapper application.
        /// </summary>
        public Bundle(string folder)
        {
            Folder = Path.GetFullPath(folder);
            var manifest = XDocument.Load(Path.Combine(Folder, "BurnManifest.xml")).Root;
            Id = (string)manifest.Attribute("Id");
            Name = (string)manifest.Attribute("Name");
            Manufacturer = (string)manifest.Attribute("Manufacturer");
            Version = Version.Parse((string)manifest.Attribute("Version"));
            Variables = manifest.Elements("Variable").Select(x => new Variable
            {
                Id = (string)x.Attribute("Id"),
                Value = (string)x.Attribute("Value"),
                Type = (string)x.Attribute("Type") ?? "string"
            }).ToList();

            var data = XDocument.Load(Path.Combine(Folder, ApplicationDataFile)).Root;
            UpgradeCode = (string)data.Element(Ba + "WixBundleProperties")?.Attribute("UpgradeCode");
            Packages = data.Elements(Ba + "WixPackageProperties").Select(x => new Package
            {
                Id = (string)x.Attribute("Package"),
                DisplayName = (string)x.Attribute("DisplayName"),
                ProductCode = (string)x.Attribute("ProductCode"),
                UpgradeCode = (string)x.Attribute("UpgradeCode"),
                Version = Version.Parse((string)x.Attribute("Version")),
                Features = data.Elements(Ba + "WixPackageFeatureInfo")
                    .Where(f => (string)f.Attribute("Package") == (string)x.Attribute("Package"))
                    .Select(f => new Feature { Id = (string)f.Attribute("Feature"), Level = (int?)f.Attribute("Level") ?? 1 })
                    .ToList()
            }).ToList();
        }

        public string Folder { get; private set; }
        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Manufacturer { get; private set; }
        public string UpgradeCode { get; private set; }
        public Version Version { get; private set; }
        public IList<Variable> Variables { get; private set; }
        public IList<Package> Packages { get; private set; }

        public class Variable
        {
            public string Id;
            public string Value;
            public string Type;
        }

        public class Package
        {
            public string Id;
            public string DisplayName;
            public string ProductCode;
            public string UpgradeCode;
            public Version Version;
            public IList<Feature> Features;
        }

        public class Feature
        {
            public string Id;
            public int Level;
        }
    }
}

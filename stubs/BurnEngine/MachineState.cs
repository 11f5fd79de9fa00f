// Stand-in for the WiX v3 Burn engine: what the machine has installed, as the engine would find it in the registry
// and in Windows Installer's product list. Applying a plan records here what would have been installed, and in the
// machine's registry the uninstall list entry that Windows Installer writes for each product.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BurnEngine
{
    /// <summary>
    /// The installed bundles and products of the simulated machine, kept in State.xml of the machine folder, which
    /// also holds the machine's Program Files and ProgramData folders, its registry and the logs.
    /// </summary>
    public class MachineState
    {
        /// <summary>The machine's uninstall list (under HKEY_LOCAL_MACHINE): one key per installed product.</summary>
        public const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        private readonly string _file;

        public MachineState(string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            // The machine's registry: Mono keeps HKEY_LOCAL_MACHINE in the folder MONO_REGISTRY_PATH names, which it reads
            // at an application domain's first registry access (Windows keeps its own registry).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "Registry"));
            _file = Path.Combine(Folder, "State.xml");
            var root = File.Exists(_file) ? XDocument.Load(_file).Root : new XElement("Machine");
            Bundles = root.Elements("Bundle").Select(x => new InstalledBundle
            {
                Id = (string)x.Attribute("Id"),
                UpgradeCode = (string)x.Attribute("UpgradeCode"),
                Version = Version.Parse((string)x.Attribute("Version"))
            }).ToList();
            Products = root.Elements("Product").Select(x => new InstalledProduct
            {
                Package = (string)x.Attribute("Package"),
                ProductCode = (string)x.Attribute("ProductCode"),
                UpgradeCode = (string)x.Attribute("UpgradeCode"),
                Version = Version.Parse((string)x.Attribute("Version")),
                Features = x.Elements("Feature").ToDictionary(f => (string)f.Attribute("Id"), f => (string)f.Attribute("State"))
            }).ToList();
        }

        public string Folder { get; private set; }
        public List<InstalledBundle> Bundles { get; private set; }
        public List<InstalledProduct> Products { get; private set; }

        public void Save()
        {
            new XElement("Machine",
                Bundles.Select(x => new XElement("Bundle", new XAttribute("Id", x.Id), new XAttribute("UpgradeCode", x.UpgradeCode ?? ""), new XAttribute("Version", x.Version))),
                Products.Select(x => new XElement("Product", new XAttribute("Package", x.Package), new XAttribute("ProductCode", x.ProductCode),
                    new XAttribute("UpgradeCode", x.UpgradeCode ?? ""), new XAttribute("Version", x.Version),
                    x.Features.Select(f => new XElement("Feature", new XAttribute("Id", f.Key), new XAttribute("State", f.Value))))))
                .Save(_file);
        }

        public class InstalledBundle
        {
            public string Id;
            public string UpgradeCode;
            public Version Version;
        }

        public class InstalledProduct
        {
            public string Package;
            public string ProductCode;
            public string UpgradeCode;
            public Version Version;
            public Dictionary<string, string> Features = new Dictionary<string, string>();
        }
    }
}

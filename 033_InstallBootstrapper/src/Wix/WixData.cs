/*
 * Loads the bootstrapper application data XML and turns it into typed wrappers. It builds the
 * single bundle element plus read-only lists of packages, features, prerequisite entries and
 * overridable variables. Read either finds the file next to the executing assembly or takes an
 * explicit path. GetApplicationData parses the file and returns the namespaced root element. The
 * private constructor then queries that root once for each kind of element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Garvanex.Infrastructure.Utililities;

namespace Install.Bootstrapper.Wix
{
	[System.ComponentModel.Localizable(false)]
	public class WixData
	{
		private WixData(XElement bundleManifestData)
		{
			WixBundle = new WixBundle(bundleManifestData.Element(ManifestNamespace + "WixBundleProperties"));

			WixMbaPrereqs = bundleManifestData.Descendants(ManifestNamespace + "WixMbaPrereqInformation")
				.Select(x => new WixMbaPrereq(x)).ToList().AsReadOnly();

			// Drops any package whose Package attribute equals a prerequisite's PackageId, so
			// WixMbaPrereqs must be assigned first; e.g. packages A and B with a prerequisite for
			// B leave only A.
			WixPackages =
				bundleManifestData.Descendants(ManifestNamespace + "WixPackageProperties")
					.Select(x => new WixPackage(x))
					.Where(pkg => WixMbaPrereqs.All(preReq => preReq.PackageId != pkg.Package))
					.ToList().AsReadOnly();

			WixFeatures = bundleManifestData.Descendants(ManifestNamespace + "WixPackageFeatureInfo")
				.Select(x => new WixFeature(x)).ToList()
				.AsReadOnly();

			WixOverridableVariables = (from x in bundleManifestData.Descendants(ManifestNamespace + "WixStdbaOverridableVariable")
									   select new WixOverridableVariable(x)).ToList().AsReadOnly();
		}

		public IReadOnlyList<WixPackage> WixPackages { get; private set; }

		public IReadOnlyList<WixFeature> WixFeatures { get; private set; }

		public IReadOnlyList<WixMbaPrereq> WixMbaPrereqs { get; private set; }

		public IReadOnlyList<WixOverridableVariable> WixOverridableVariables { get; private set; }

		public WixBundle WixBundle { get; private set; }

		public static WixData Read()
		{
			return new WixData(GetApplicationData(Path.Combine(ReflectionHelpers.GetDirectoryName(Assembly.GetExecutingAssembly()), "BootstrapperApplicationData.xml")));
		}

		public static WixData Read(String path)
		{
			return new WixData(GetApplicationData(path));
		}
		private static XElement GetApplicationData(String path)
		{
			using (var rdr = new StreamReader(path))
			{
				var doc = XDocument.Parse(rdr.ReadToEnd());

				// Returns null when the root is not BootstrapperApplicationData in this namespace,
				// and the constructor's first Element call then throws a NullReferenceException.
				return doc.Element(ManifestNamespace + "BootstrapperApplicationData");
			}
		}

		private static readonly XNamespace ManifestNamespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";
	}
}

/*
 * Describes one bundle package: its detected state, its features and installed features, details
 * of an installed product, the related operation and its tests.
 */
using System;
using System.Collections.Generic;

using Garvanex.Infrastructure.Setup;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
	public class Package
	{
		public Package()
		{
			// Both lists are created here and have private setters, so they are never null and
			// callers fill them in place.
			this.Features = new List<Feature>();
			this.InstalledFeatures = new List<Feature>();
		}

		public string Id { get; set; }

		public PackageState State { get; set; }

		public IList<Feature> Features { get; private set; }

		public IList<Feature> InstalledFeatures { get; private set; }

		public string Name { get; set; }

		public bool IsInstallable { get; set; }

		public bool IsInstalled { get; set; }

		public Version InstalledVersion { get; set; }

		public string InstalledProductCode { get; set; }

		public bool InstalledPerMachine { get; set; }

		public RelatedOperation Operation { get; set; }

		public Type TestListType { get; set; }

		public IList<ITest> Tests { get; set; }
	}
}

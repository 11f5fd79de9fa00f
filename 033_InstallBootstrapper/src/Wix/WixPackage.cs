/*
 * Wraps one package entry from the manifest as raw attribute strings; its Package value is the key
 * WixData matches against prerequisite PackageIds when it filters packages.
 */
using System;
using System.Xml.Linq;

namespace Install.Bootstrapper.Wix
{
	public class WixPackage : XmlComponent
	{
		public WixPackage(XElement xml) : base(xml)
		{
		}

		public String Package => GetAttributeStringValue();

		public String ProductCode => GetAttributeStringValue();

		public String UpgradeCode => GetAttributeStringValue();

		public String Version => GetAttributeStringValue();

		public String DisplayName => GetAttributeStringValue();

		public String LogPathVariable => GetAttributeStringValue();

		public String RollbackLogPathVariable => GetAttributeStringValue();
	}
}

/*
 * Wraps the bundle-properties element of the manifest and exposes each attribute as a string named
 * after its property, or null when the attribute is absent.
 */
using System;
using System.Xml.Linq;

namespace Install.Bootstrapper.Wix
{
	public class WixBundle : XmlComponent
	{
		public WixBundle(XElement xml) : base(xml)
		{
		}

		public String Id => GetAttributeStringValue();

		public String DisplayName => GetAttributeStringValue();

		public String UpgradeCode => GetAttributeStringValue();

		public String PerMachine => GetAttributeStringValue();

		public String LogPathVariable => GetAttributeStringValue();
	}
}

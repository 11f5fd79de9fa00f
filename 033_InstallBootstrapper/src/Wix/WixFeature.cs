/*
 * Wraps one package feature entry from the manifest. Every property returns that attribute's raw
 * text, or null when it is absent, so numeric values such as Size and Level are left for callers
 * to parse.
 */
using System;
using System.Xml.Linq;

namespace Install.Bootstrapper.Wix
{
	public class WixFeature : XmlComponent
	{
		public WixFeature(XElement xml)
			: base(xml)
		{
		}

		public String Package => GetAttributeStringValue();

		public String Feature => GetAttributeStringValue();

		public String Size => GetAttributeStringValue();

		public String Parent => GetAttributeStringValue();

		public String Title => GetAttributeStringValue();

		public String Description => GetAttributeStringValue();

		public String Display => GetAttributeStringValue();

		public String Level => GetAttributeStringValue();

		public String Directory => GetAttributeStringValue();

		public String Attributes => GetAttributeStringValue();
	}
}

/*
 * Wraps an overridable variable entry and exposes only its Name attribute as text.
 */
using System;
using System.Xml.Linq;

namespace Install.Bootstrapper.Wix
{
	public class WixOverridableVariable : XmlComponent
	{
		public WixOverridableVariable(XElement xml) : base(xml)
		{
		}

		public String Name => GetAttributeStringValue();
	}
}

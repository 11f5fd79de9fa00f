/*
 * Holds one manifest element and lets subclasses read the attribute named after the calling
 * property, or null when that attribute is absent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Install.Bootstrapper.Wix
{
	public class XmlComponent
	{
		protected XElement XmlElement;

		protected XmlComponent(XElement xml)
		{
			XmlElement = xml;
		}

		protected String GetAttributeStringValue([CallerMemberName] String name = null)
		{
			var attr = XmlElement.Attribute(name);

			return attr?.Value;
		}
	}
}

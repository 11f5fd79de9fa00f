/*
 * Maps XML schema type names to a small enum and turns text into boxed .NET values for that type.
 * GetXmlDataType picks the type case-insensitively, then Parse converts by it and returns null
 * when the text fails to parse or the type has no parser.
 */
using System;

namespace CYNOTECManagedDevices.Onvif
{
	internal class XmlDataTypeConverter
	{
		public enum XmlDataType
		{
			Unsupported,
			None,
			Boolean,
			Integer,
			NonNegativeInteger,
			complexType
		}

		public static readonly XmlDataTypeConverter Default = new XmlDataTypeConverter();

		public XmlDataType GetXmlDataType(string typename)
		{
			if (string.IsNullOrEmpty(typename))
			{
				// A missing type name gives None, which Parse handles like Boolean.
				return XmlDataType.None;
			}
			if (string.Equals(typename, "boolean", StringComparison.OrdinalIgnoreCase))
			{
				return XmlDataType.Boolean;
			}
			if (string.Equals(typename, "integer", StringComparison.OrdinalIgnoreCase))
			{
				return XmlDataType.Integer;
			}
			if (string.Equals(typename, "int", StringComparison.OrdinalIgnoreCase))
			{
				// int, long and short all map to Integer, so their values come back as long.
				return XmlDataType.Integer;
			}
			if (string.Equals(typename, "long", StringComparison.OrdinalIgnoreCase))
			{
				return XmlDataType.Integer;
			}
			if (string.Equals(typename, "short", StringComparison.OrdinalIgnoreCase))
			{
				return XmlDataType.Integer;
			}
			if (string.Equals(typename, "nonNegativeInteger", StringComparison.OrdinalIgnoreCase))
			{
				return XmlDataType.NonNegativeInteger;
			}
			return XmlDataType.Unsupported;
		}

		public object Parse(string value, XmlDataType xmlDataType)
		{
			switch (xmlDataType)
			{
			case XmlDataType.None:
			case XmlDataType.Boolean:
				// True/false is tried first, then a long, so "1" yields 1L, not true.
				if (bool.TryParse(value, out var result))
				{
					return result;
				}
				if (long.TryParse(value, out var number))
				{
					return number;
				}
				break;
			case XmlDataType.Integer:
				if (long.TryParse(value, out var integer))
				{
					return integer;
				}
				break;
			case XmlDataType.NonNegativeInteger:
				if (ulong.TryParse(value, out var nonNegativeInteger))
				{
					return nonNegativeInteger;
				}
				break;
			}
			// Unsupported and complexType come straight here.
			return null;
		}
	}
}

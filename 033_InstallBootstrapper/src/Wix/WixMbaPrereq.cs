/*
 * Wraps one prerequisite entry; WixData compares its PackageId with each package's Package
 * attribute to leave prerequisite packages out of the package list.
 */
using System;
using System.Xml.Linq;

namespace Install.Bootstrapper.Wix
{
    public class WixMbaPrereq : XmlComponent
    {
        public WixMbaPrereq(XElement xml) : base(xml)
        {
        }

        public String PackageId => GetAttributeStringValue();

        public String LogPathVariable => GetAttributeStringValue();

        public String RollbackLogPathVariable => GetAttributeStringValue();
    }
}

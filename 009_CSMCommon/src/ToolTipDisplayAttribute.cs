/*
 * Forwards Name, Description and ResourceType to a private DisplayAttribute, so GetName and
 * GetDescription reuse its lookup. With ResourceType set, Name and Description are read as names
 * of static resource properties on that type; otherwise they are returned as literal text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CSM.Common
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class ToolTipDisplayAttribute : Attribute
    {
        private readonly DisplayAttribute _displayAttribute = new DisplayAttribute();

        public Type ResourceType
        {
            get { return _displayAttribute.ResourceType; }
            set { _displayAttribute.ResourceType = value; }
        }

        public string Name
        {
            get { return _displayAttribute.Name; }
            set { _displayAttribute.Name = value; }
        }

        public string Description
        {
            get { return _displayAttribute.Description; }
            set { _displayAttribute.Description = value; }
        }

        public string GetName()
        {
            return _displayAttribute.GetName();
        }

        public string GetDescription()
        {
            return _displayAttribute.GetDescription();
        }
    }
}

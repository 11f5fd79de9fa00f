/*
 * Gives the key under which DataContractsStorage files a contract type; GetIdentifier reads the
 * attribute and falls back to the type's full name.
 */
using System;

namespace Clt.Serialization
{
    /// <summary>The identifier under which a data contract is kept in a DataContractsStorage.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class DataContractIdentifierAttribute : Attribute
    {
        public DataContractIdentifierAttribute(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }

        public static string GetIdentifier(Type type)
        {
            var attribute = (DataContractIdentifierAttribute)GetCustomAttribute(type, typeof(DataContractIdentifierAttribute));
            // A type without the attribute that is renamed or moved gets a new identifier, so
            // items stored under its old name no longer match.
            return attribute != null ? attribute.Identifier : type.FullName;
        }
    }
}

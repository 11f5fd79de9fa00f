using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Clt.Serialization
{
    /// <summary>
    /// A bag of data contracts of any type, each kept as its XML under its DataContractIdentifier,
    /// so that a reader that knows only some of the types still reads the storage.
    /// </summary>
    [DataContract(Namespace = "http://schemas.cynotec.com/garvanex/20160123")]
    public class DataContractsStorage
    {
        [DataContract(Name = "Item", Namespace = "http://schemas.cynotec.com/garvanex/20160123")]
        public class Item
        {
            [DataMember(Order = 0)]
            public string Identifier;

            [DataMember(Order = 1)]
            public string Data;
        }

        [DataMember(Order = 0)]
        private List<Item> _items = new List<Item>();

        private List<Item> Items => _items ?? (_items = new List<Item>());

        /// <summary>Stores the contract, replacing a stored one of the same type.</summary>
        public void Add(object contract)
        {
            var type = contract.GetType();
            var identifier = DataContractIdentifierAttribute.GetIdentifier(type);
            Items.RemoveAll(i => i.Identifier == identifier && Serializer.CanDeserialize(i.Data, type));
            Items.Add(new Item { Identifier = identifier, Data = Serializer.Serialize(contract, type) });
        }

        /// <summary>The stored contract of type T, or null (default) when none is stored.</summary>
        public T Get<T>()
        {
            var type = typeof(T);
            var identifier = DataContractIdentifierAttribute.GetIdentifier(type);
            foreach (var item in Items)
            {
                if (item.Identifier == identifier && Serializer.CanDeserialize(item.Data, type))
                    return Serializer.Deserialize<T>(item.Data);
            }

            return default(T);
        }
    }
}

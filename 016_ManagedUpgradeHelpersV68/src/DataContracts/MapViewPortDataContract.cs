/*
 * Holds a map rectangle (X, Y, Width, Height) for one viewport. ConvertLayout reads it from the
 * viewport's CustomData and copies it field by field into the viewport's map position.
 */
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
    [DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
    [DataContractIdentifier("{39DCDCB3-61FD-4693-AECB-F8085B32D2E1}")]
    public class MapViewPortDataContract
    {
        [DataMember(Order = 0)]
        public double X;

        [DataMember(Order = 0)]
        public double Y;

        [DataMember(Order = 0)]
        public double Width;

        [DataMember(Order = 0)]
        public double Height;

        public MapViewPortDataContract()
        {
            Initialize();
        }

        /// <summary>
        /// Empty, so every field is zero both after construction and after the OnDeserializing hook
        /// calls it.
        /// </summary>
        private void Initialize()
        {
        }

#pragma warning disable IDE0051 // Remove unused private members
        [OnDeserializing]
#pragma warning restore IDE0051 // Remove unused private members
        private void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }

    }
}

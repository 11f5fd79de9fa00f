/*
 * Describes a layout grid as a data contract: its row and column counts, the viewports placed on
 * it, and an open-ended CustomData store. ConvertLayout looks this contract up in a
 * DataContractsStorage. The constructor and the deserialization hook both run Initialize, so
 * ViewPorts and CustomData are never null and Title starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/20160123")]
	[DataContractIdentifier("{959F8466-1181-4BF7-88CF-FEE6A2953F32}")]
	public class LayoutDataContract
	{
		[DataMember(Order = 0)]
		public int Type;

		[DataMember(Order = 0)]
		public Guid ServerIdentifier;

		[DataMember(Order = 0)]
		public int Identifier;

		[DataMember(Order = 0)]
		public string Title;

		[DataMember(Order = 0)]
		public int RowCount;

		[DataMember(Order = 0)]
		public int ColumnCount;

		/// <summary>
		/// ConvertLayout enumerates this list without a null check, so it must stay non-null. An
		/// empty list yields a layout with no viewports.
		/// </summary>
		[DataMember(Order = 0)]
		public List<LayoutViewPortDataContract> ViewPorts;

		[DataMember(Order = 0)]
		public DataContractsStorage CustomData;

	    public LayoutDataContract()
	    {
	        Initialize();
        }

        private void Initialize()
        {
            ServerIdentifier = Guid.Empty;
            Title = string.Empty;
            ViewPorts = new List<LayoutViewPortDataContract>();
            CustomData = new DataContractsStorage();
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

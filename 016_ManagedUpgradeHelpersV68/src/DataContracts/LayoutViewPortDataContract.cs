/*
 * Describes one viewport of a layout: its kind, owning server, resource number, title and
 * rectangle (X, Y, Width, Height). Its CustomData store can hold optional extra contracts such as
 * lock, aspect-ratio, PTZ, map, button or preset settings.
 */
using System;
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/20160123")]
	public class LayoutViewPortDataContract
	{
		[DataMember(Order = 0)]
		public int Type;

		/// <summary>
		/// ConvertLayout carries ResourceIdentifier and the CustomData settings over only when this
		/// equals the server GUID it was given.
		/// </summary>
		[DataMember(Order = 0)]
		public Guid ServerIdentifier;

		[DataMember(Order = 0)]
		public int ResourceIdentifier;

		[DataMember(Order = 0)]
		public string Title;

		[DataMember(Order = 0)]
		public double X;

		[DataMember(Order = 0)]
		public double Y;

		[DataMember(Order = 0)]
		public double Width;

		[DataMember(Order = 0)]
		public double Height;

		[DataMember(Order = 0)]
		public DataContractsStorage CustomData;

	    public LayoutViewPortDataContract()
	    {
	        Initialize();
	    }

        private void Initialize()
        {
            ServerIdentifier = Guid.Empty;
            Title = string.Empty;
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

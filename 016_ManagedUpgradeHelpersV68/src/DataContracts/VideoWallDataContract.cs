/*
 * Describes a video wall grid as a data contract: its row and column counts, its screens and a
 * CustomData store. ConvertVideoWall finds it in a DataContractsStorage and copies the rows,
 * columns and screens.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/20160123")]
	[DataContractIdentifier("{959F8466-1181-4BF7-88CF-FEE6A2953F32}")]
	public class VideoWallDataContract
	{
		[DataMember(Order = 0)]
		public int RowCount;

		[DataMember(Order = 0)]
		public int ColumnCount;

		[DataMember(Order = 0)]
		public List<VideoWallScreenDataContract> Screens;

		[DataMember(Order = 0)]
		public DataContractsStorage CustomData;

	    public VideoWallDataContract()
	    {
	        Initialize();
	    }

	    /// <summary>
	    /// Gives Screens and CustomData fresh empty instances. Both the constructor and the
	    /// deserialization hook call it, so ConvertVideoWall can loop over Screens without a null
	    /// check.
	    /// </summary>
	    private void Initialize()
	    {
	        Screens = new List<VideoWallScreenDataContract>();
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

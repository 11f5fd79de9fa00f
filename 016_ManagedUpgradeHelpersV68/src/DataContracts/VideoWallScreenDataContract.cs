/*
 * Describes one screen of a video wall: identifier, title, rectangle and CustomData.
 * ConvertVideoWall copies the identifier, title and rectangle into a VideoWallScreen and never
 * reads CustomData.
 */
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/20160123")]
	public class VideoWallScreenDataContract
	{

		[DataMember(Order = 0)]
		public int Identifier;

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

	    public VideoWallScreenDataContract()
	    {
	        Initialize();
	    }

        /// <summary>
        /// Title starts empty rather than null, so a screen deserialized without a title still
        /// converts with an empty title.
        /// </summary>
        private void Initialize()
        {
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

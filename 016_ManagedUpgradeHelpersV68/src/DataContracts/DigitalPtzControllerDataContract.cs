/*
 * Holds one viewport's digital PTZ state (enable flag, pan, tilt, zoom and mode) as a serializable
 * data contract. Pan and tilt default to 0.5 whether the object is constructed directly or
 * deserialized.
 */
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
	[DataContractIdentifier("{22113286-D4E0-48C8-865C-361B419AF163}")]
	public class DigitalPtzControllerDataContract
	{
		[DataMember(Order = 0)]
		public bool IsEnabled;

		[DataMember(Order = 0)]
		public double Pan;

		[DataMember(Order = 0)]
		public double Tilt;

		[DataMember(Order = 0)]
		public double Zoom;

		[DataMember(Order = 0)]
		public int Mode;

		public DigitalPtzControllerDataContract()
		{
		    Initialize();
		}

		private void Initialize()
		{
			Pan = 0.5;
			Tilt = 0.5;
		}

#pragma warning disable IDE0051 // Remove unused private members
		/// <summary>
		/// Runs before member values are read during deserialization, so a stored contract that
		/// omits Pan or Tilt keeps 0.5 instead of zero.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
		    Initialize();
		}
#pragma warning restore IDE0051 // Remove unused private members
	}
}

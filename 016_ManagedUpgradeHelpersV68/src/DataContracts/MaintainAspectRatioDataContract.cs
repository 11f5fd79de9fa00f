/*
 * Carries an aspect-ratio mode number that ConvertLayout copies unchanged into a viewport's
 * MaintainAspectRatio setting.
 */
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
	[DataContractIdentifier("{73597671-4E80-4667-A176-585316E1E5B5}")]
	public class MaintainAspectRatioDataContract
	{
		[DataMember(Order = 0)]
		public int Mode;
	}
}

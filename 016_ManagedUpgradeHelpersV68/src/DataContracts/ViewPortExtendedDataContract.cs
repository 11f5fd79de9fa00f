/*
 * Carries a viewport lock flag. ConvertLayout copies IsLocked into the viewport when this contract
 * is in its CustomData.
 */
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
	[DataContractIdentifier("{67565D20-28E9-4125-85A0-5ACA98EFA078}")]
	public class ViewPortExtendedDataContract
	{
		[DataMember(Order = 0)]
		public bool IsLocked;
	}
}

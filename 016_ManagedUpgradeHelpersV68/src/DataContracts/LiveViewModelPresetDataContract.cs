/*
 * Carries a preset identifier that ConvertLayout copies into a viewport's PtzPreset when this
 * contract is in its CustomData.
 */
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
	[DataContractIdentifier("{43A6D834-7AD5-4C93-8C34-9DAC6AB77384}")]
	public class LiveViewModelPresetDataContract
	{
		[DataMember(Order = 0)]
		public string PresetIdentifier;
	}
}

/*
 * Lists the user buttons attached to a viewport, each tagged with the server it belongs to and a
 * numeric identifier. ConvertLayout keeps only the buttons whose server matches the one being
 * converted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Clt.Serialization;

namespace ManagedUpgradeHelpers.V68.DataContracts
{
	[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
	[DataContractIdentifier("{45C35F9A-5A4C-434A-B7B9-2A8874413052}")]
	public class UserButtonsDataContract
	{
		[DataMember(Order = 0)]
		public List<UserButtonDataContract> UserButtons;

		[DataContract(Namespace = "http://schemas.cynotec.com/garvanex/csm/20160123")]
		public class UserButtonDataContract
		{
			[DataMember(Order = 0)]
			public Guid ServerIdentifier;

			[DataMember(Order = 0)]
			public int Identifier;
		}

        public UserButtonsDataContract()
        {
            Initialize();
        }

        /// <summary>
        /// Keeps UserButtons non-null after construction or deserialization, because ConvertLayout
        /// enumerates it without a null check.
        /// </summary>
        private void Initialize()
        {
            UserButtons = new List<UserButtonDataContract>();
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

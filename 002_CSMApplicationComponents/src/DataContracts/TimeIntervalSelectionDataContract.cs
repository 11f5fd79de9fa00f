/*
 * Holds a serializable time interval selection made of an integer mode, first and last times and a
 * time-unit count. The constructor and the deserializing hook both call Initialize, so the
 * defaults are set before member values are read.
 */
using System;
using System.Runtime.Serialization;
using CSM.Common;
using Clt.Serialization;

namespace CSM.Application.Components.DataContracts
{
    [DataContract(Namespace = "http://schemas.vendor.example/garvanex/csm/20160123")]
    [DataContractIdentifier("{432821F8-C008-41C9-A349-65CC6518FD06}")]
    public class TimeIntervalSelectionDataContract
    {
        public TimeIntervalSelectionDataContract()
        {
            Initialize();
        }

        private void Initialize()
        {
            Mode = 2;
            FirstTime = DateTime.MinValue;
            LastTime = DateTime.MinValue;
            TimeUnitCount = 7;
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so this hook sets the defaults
        /// instead. Members that are absent from a stored payload then keep these values rather
        /// than zero values.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }

        [DataMember(Order = 0)]
        public int Mode;

        [DataMember(Order = 0)]
        public DateTime FirstTime;

        [DataMember(Order = 0)]
        public DateTime LastTime;

        [DataMember(Order = 0)]
        public int TimeUnitCount;
    }
}

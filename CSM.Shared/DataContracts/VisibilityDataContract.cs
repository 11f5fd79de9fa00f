using System.Collections.Generic;
using System.Runtime.Serialization;
using Clt.Serialization;
using CSM.Shared.Visibility;

namespace CSM.Shared.DataContracts
{
    /// <summary>
    /// The client visibility settings that the administration tool edits: overlay visibility, web
    /// pages and the company profile (support phone number, logo and blank-video placeholder, both
    /// as base64 image files).
    /// </summary>
    [DataContract(Namespace = "http://schemas.vendor.example/garvanex/csm/20160123")]
    [DataContractIdentifier("{7C0E6B5D-3F1A-4E0B-9C55-2B4D8E1A6F30}")]
    public class VisibilityDataContract
    {
        [DataContract(Name = "Overlay", Namespace = "http://schemas.vendor.example/garvanex/csm/20160123")]
        public class OverlayDataContract
        {
            [DataMember(Order = 0)]
            public OverlayType Type;

            [DataMember(Order = 1)]
            public OverlayVisibilityMode Mode;
        }

        [DataContract(Name = "Webpage", Namespace = "http://schemas.vendor.example/garvanex/csm/20160123")]
        public class WebpageDataContract
        {
            [DataMember(Order = 0)]
            public string Title;

            [DataMember(Order = 1)]
            public string Address;
        }

        [DataMember(Order = 0)]
        public List<OverlayDataContract> Overlays;

        [DataMember(Order = 1)]
        public List<WebpageDataContract> Webpages;

        [DataMember(Order = 2)]
        public string SupportCenterPhoneNumber;

        [DataMember(Order = 3)]
        public string LogoImage;

        [DataMember(Order = 4)]
        public string BlankVideoPlaceholderImage;

        public VisibilityDataContract()
        {
            Initialize();
        }

        private void Initialize()
        {
            Overlays = new List<OverlayDataContract>();
            Webpages = new List<WebpageDataContract>();
        }

        /// <summary>The serializer skips the constructor: lists missing from the data stay empty, not null.</summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }
    }
}

using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace CYNOTECManagedDevices.Onvif
{
    /// <summary>A fault with a code and a reason and no detail, built from a fault body read by MessageFaultHelper.</summary>
    internal sealed class OnvifMessageFault : MessageFault
    {
        private readonly FaultCode _code;
        private readonly FaultReason _reason;

        private OnvifMessageFault(FaultCode code, FaultReason reason)
        {
            _code = code;
            _reason = reason;
        }

        public static MessageFault Create(FaultCode code, FaultReason reason) => new OnvifMessageFault(code, reason);

        public override FaultCode Code => _code;

        public override FaultReason Reason => _reason;

        public override bool HasDetail => false;

        protected override void OnWriteDetailContents(XmlDictionaryWriter writer)
        {
        }
    }
}

/*
 * Wraps a ready-built MessageFault in a FaultException subtype, passing it unchanged to the base
 * constructor.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace OnvifServer
{
    internal class OnvifFaultException : FaultException
    {
        public OnvifFaultException(MessageFault fault)
            : base(fault)
        {
        }
    }
}

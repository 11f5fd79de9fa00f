/*
 * Exception types for ONVIF failures. One is a plain exception with the usual three constructors;
 * the other is a FaultException built from a SOAP message fault's reason and code.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace CYNOTECManagedDevices.Onvif
{
    public class OnvifException : Exception
    {
        public OnvifException()
        {

        }

        public OnvifException(string message) : base(message)
        {

        }

        public OnvifException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }


    public class OnvifFaultException : FaultException
    {
        /// <summary>
        /// Passes null as the fault action.
        /// </summary>
        public OnvifFaultException(MessageFault fault) : base(fault.Reason, fault.Code, null)
        {

        }
    }
}

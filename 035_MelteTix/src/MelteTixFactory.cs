/*
 * Creates a MelteTix device plugin bound to the given host callback.
 */
using CYNOTECManagedDevices;

namespace MelteTix
{
    public class MelteTixFactory : IOnvifPluginFactory
    {
        public IOnvifDevicePlugin CreateDevicePlugin(IOnvifPluginCallBack callback)
        {
            return new MelteTixDevice(callback);
        }
    }
}

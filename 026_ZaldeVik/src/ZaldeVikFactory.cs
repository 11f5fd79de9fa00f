/*
 * Creates a new ZaldeVikDevice bound to the given callback on each request.
 */
using CYNOTECManagedDevices;

namespace ZaldeVik
{
    public class ZaldeVikFactory : IOnvifPluginFactory
    {
        public IOnvifDevicePlugin CreateDevicePlugin(IOnvifPluginCallBack callback)
        {
            return new ZaldeVikDevice(callback);
        }
    }
}

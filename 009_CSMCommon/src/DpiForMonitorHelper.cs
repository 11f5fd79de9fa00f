/*
 * Returns a monitor's DPI, choosing once between the native GetDpiForMonitor call and a fixed 96
 * by 96 fallback. The first call probes the native function under a lock and stores whichever
 * implementation works in _getDpiImpl. Later calls go straight to the stored implementation,
 * always passing a dpiType of 0.
 */
using System;
using System.Drawing;

namespace CSM.Common
{
    public static class DpiForMonitorHelper
    {
        private delegate Size GetDpiImpl(IntPtr monitor, int dpiType);

        private static GetDpiImpl _getDpiImpl;
        private static readonly object SyncRoot = new object();

        public static Size GetDpi(IntPtr monitor)
        {
            InitializeGetDpiImpl(monitor);
            return _getDpiImpl.Invoke(monitor, 0);
        }

        private static void InitializeGetDpiImpl(IntPtr monitor)
        {
            if (_getDpiImpl != null)
            {
                return;
            }
            lock (SyncRoot)
            {
                if (_getDpiImpl != null)
                {
                    return;
                }
                // The probe calls the native method and discards the result. Only a missing DLL or
                // entry point selects the fallback. Any other exception propagates and leaves
                // _getDpiImpl null, so the next call probes again.
                try
                {
                    NativeMethods.GetDpiForMonitor(monitor, 0);
                    _getDpiImpl = NativeMethods.GetDpiForMonitor;
                }
                catch (DllNotFoundException)
                {
                }
                catch (EntryPointNotFoundException)
                {
                }
                if (_getDpiImpl != null)
                {
                    return;
                }
                _getDpiImpl = GetDpiFallbackImpl;
            }
        }

        private static Size GetDpiFallbackImpl(IntPtr monitor, int dpiType)
        {
            return new Size(96, 96);
        }
    }

}

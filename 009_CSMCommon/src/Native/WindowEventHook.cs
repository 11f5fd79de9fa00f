/*
 * Installs a window-event hook through NativeMethods and wraps its handle, so UnhookWinEvent runs
 * on Dispose or finalization. The callback delegate is kept alongside the handle.
 */
using System;
using Ralsavel.Diagnostics;

namespace CSM.Common.Native
{
    public class WindowEventHook : HandleBase
	{
        private const uint WINEVENT_INCONTEXT = 4;

        /// <summary>
        /// Holding the callback here keeps the delegate reachable for as long as this wrapper
        /// lives, since native code only holds a pointer to it.
        /// </summary>
        private NativeMethods.WinEventDelegate _proc;

        public static WindowEventHook SetHook(uint minEvent, uint maxEvent, IntPtr module, NativeMethods.WinEventDelegate proc)
        {
            var handle = NativeMethods.SetWinEventHook(minEvent, maxEvent, module, proc,
                (uint) System.Diagnostics.Process.GetCurrentProcess().Id, 0, WINEVENT_INCONTEXT);
            NativeMethods.EnsureSucceeded(handle);
            return new WindowEventHook(handle, proc);
        }

        protected override void FreeHandle(IntPtr handle)
        {
            Trace.Assert(NativeMethods.UnhookWinEvent(handle), null);
        }

        private WindowEventHook(IntPtr handle, NativeMethods.WinEventDelegate proc) : base(handle)
        {
            _proc = proc;
        }
    }
}

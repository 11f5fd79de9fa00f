/*
 * Installs a hook through SetWindowsHookEx and wraps its handle, so UnhookWindowsHookEx runs on
 * Dispose or finalization. Until then the callback is kept in a field to stay reachable.
 */
using System;
using Ralsavel.Diagnostics;

namespace CSM.Common.Native
{
    public class WindowsHook : HandleBase
    {
        private NativeMethods.HOOKPROC _proc;

        public static WindowsHook SetWindowsHook(int hook, NativeMethods.HOOKPROC proc, IntPtr module, uint thread)
        {
            var handle = NativeMethods.SetWindowsHookEx(hook, proc, module, thread);
            NativeMethods.EnsureSucceeded(handle);
            return new WindowsHook(handle, proc);
        }

        /// <summary>
        /// This overload scopes the hook to the calling thread's id.
        /// </summary>
        public static WindowsHook SetWindowsHook(int hook, NativeMethods.HOOKPROC proc, IntPtr module)
        {
            return SetWindowsHook(hook, proc, module, NativeMethods.GetCurrentThreadId());
        }

        protected override void FreeHandle(IntPtr handle)
        {
            Trace.Assert(NativeMethods.UnhookWindowsHookEx(handle), null);
            // The delegate reference is dropped once the hook has been removed.
            _proc = null;
        }

        private WindowsHook(IntPtr handle, NativeMethods.HOOKPROC proc) : base(handle)
        {
            _proc = proc;
        }
    }
}

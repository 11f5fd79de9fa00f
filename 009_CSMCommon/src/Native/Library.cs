/*
 * Wraps a native library handle loaded by name. The handle is passed through EnsureSucceeded
 * before it is wrapped, and FreeLibrary is called when the base class releases it.
 */
using Ralsavel.Diagnostics;

namespace CSM.Common.Native
{
    public class Library : HandleBase
    {
        private Library(System.IntPtr handle) : base(handle)
        {
        }

        public static Library LoadLibrary(string name)
        {
            var handle = NativeMethods.LoadLibrary(name);
            NativeMethods.EnsureSucceeded(handle);
            return new Library(handle);
        }

        protected override void FreeHandle(System.IntPtr handle)
        {
            Trace.Assert(NativeMethods.FreeLibrary(handle), null);
        }
    }
}

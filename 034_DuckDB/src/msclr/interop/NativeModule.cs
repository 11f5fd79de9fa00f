using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>
    /// The native array delete that AnsiStringHandle frees its buffer with; buffers here come from
    /// the process heap.
    /// </summary>
    internal static class NativeModule
    {
        public static unsafe void DeleteArray(sbyte* ptr)
        {
            if (ptr != null)
            {
                Marshal.FreeHGlobal((IntPtr)ptr);
            }
        }
    }
}

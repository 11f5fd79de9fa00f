/*
 * Uses Win32 calls to check whether this WPF application's windows are in the foreground, to list
 * windows in screen stacking order, and to restack one window below another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace CSM.Common
{
    public static class ActiveWindowHelper
    {
        public static bool IsWindowActive(Window wnd)
        {
            // A null window counts as inactive instead of throwing.
            if (wnd is null) { return false; }
            return NativeMethods.GetForegroundWindow() == new WindowInteropHelper(wnd).Handle;
        }

        public static bool IsApplicationActive()
        {
            // The application counts as active if any of its open windows is the foreground
            // window.
            IEnumerable<Window> windows = Application.Current.Windows.OfType<Window>();
            foreach (Window wnd in windows)
            {
                if (IsWindowActive(wnd)) { return true; }
            }

            return false;
        }

        /// <summary>
        /// Runs lazily, only once enumerated; yields the given windows topmost first, dropping any
        /// without an HWND source.
        /// </summary>
        public static IEnumerable<Window> SortWindows(IEnumerable<Window> unsorted)
        {
            var byHandle = new Dictionary<nint, Window>();
            // If collecting throws, the windows gathered before the failure are still sorted.
            try
            {
                foreach(var wnd in unsorted)
                {
                    var source = (HwndSource)PresentationSource.FromVisual(wnd);
                    if (source != null)
                    {
                        byHandle.Add(source.Handle, wnd);
                    }
                }
            }
            catch(Exception)
            {}

            // Walks every top-level window from the top of the stacking order downward.
            nint hWnd = NativeMethods.GetTopWindow(IntPtr.Zero);
            while(hWnd != IntPtr.Zero)
            {
                if (byHandle.ContainsKey(hWnd))
                {
                    yield return byHandle[hWnd];
                    
                }
                hWnd = NativeMethods.GetWindow(hWnd, 2); // GW_HWNDNEXT
            }
        }
        
        private const int SwpNoactivate = 16; 
        private const int SwpNomove     = 0x0002; 
        private const int SwpNosize     = 0x0001;

        public static void SetWindowOrder(Window window, Window insertAfter)
        {
            // These flags leave position, size and activation unchanged, so only the stacking
            // order moves.
            const Int32 flags   = SwpNoactivate | SwpNosize | SwpNomove;


            var interopHelperWindow = new WindowInteropHelper(window);
            var interopHelperInsertAfter = new WindowInteropHelper(insertAfter);

            NativeMethods.SetWindowPos(interopHelperWindow.Handle, interopHelperInsertAfter.Handle, 0, 0, 0, 0, flags);
        }
    }
}

/*
 * Owns one native handle whose release call a subclass supplies. Both Dispose and the finalizer go
 * through InternalFreeHandle, which resets the handle to zero after release, so a second call does
 * nothing. A zero handle is refused at construction.
 */
using System;

namespace CSM.Common.Native
{
    public abstract class HandleBase : IDisposable
    {
        private IntPtr _handle;

        protected abstract void FreeHandle(IntPtr handle);
        public IntPtr Handle => _handle;

        public void Dispose()
        {
            InternalFreeHandle();
            GC.SuppressFinalize(this);
        }

		protected HandleBase(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				throw new ArgumentException();
			_handle = handle;
		}

        ~HandleBase()
        {
            InternalFreeHandle();
        }

        private void InternalFreeHandle()
        {
            if (_handle == IntPtr.Zero)
                return;
            FreeHandle(_handle);
            _handle = IntPtr.Zero;
        }
    }
}

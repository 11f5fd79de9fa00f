/*
 * Classifies an IOException by comparing its HResult with fixed HRESULT constants, so callers can
 * tell sharing or lock violations from full-disk errors without parsing messages.
 */
using System.IO;

namespace Managed.Common.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The unchecked casts are needed because these hex literals exceed int.MaxValue, while
        /// HResult is an int.
        /// </summary>
        private const int ERROR_SHARING_VIOLATION = unchecked((int)0x80070020);
        private const int ERROR_LOCK_VIOLATION = unchecked((int)0x80070021);
        private const int ERROR_HANDLE_DISK_FULL = unchecked((int)0x80070027);
        private const int ERROR_DISK_FULL = unchecked((int)0x80070070);

        public static bool IsFileLocked(this IOException exception)
        {
            if (exception.HResult == ERROR_LOCK_VIOLATION || exception.HResult == ERROR_SHARING_VIOLATION)
                return true;

            return false;
        }

        public static bool IsDiskFull(this IOException exception)
        {
            if (exception.HResult == ERROR_HANDLE_DISK_FULL || exception.HResult == ERROR_DISK_FULL)
                return true;

            return false;
        }
    }
}

/*
 * Turns WaitHandle waits into tasks: a one-shot thread-pool wait completes a TaskCompletionSource
 * with true on signal or false on timeout, and a cancellation registration can cancel the same
 * source first. The TimeSpan and untimed overloads forward to the millisecond version, while the
 * token helpers block the calling thread instead.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Managed.Common.Extensions
{
    public static class WaitHandleExtensions
    {
        #region Static methods

        public static async Task<bool> WaitOneAsync(this WaitHandle handle, int millisecondsTimeout, CancellationToken cancellationToken)
        {
            CancellationTokenRegistration tokenRegistration = default;

            RegisteredWaitHandle registeredHandle = null;
            try
            {
                // Continuations run asynchronously, so the awaiting code does not resume on the
                // pool's wait thread or inside the cancellation callback.
                TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

                registeredHandle = ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) => ((TaskCompletionSource<bool>)state).TrySetResult(!timedOut), tcs, millisecondsTimeout, true);

                // Both sides use TrySet, so the first outcome wins and a later timeout or
                // cancellation does nothing; a cancellation makes the await throw.
                tokenRegistration = cancellationToken.Register(state => ((TaskCompletionSource<bool>)state).TrySetCanceled(), tcs);

                return await tcs.Task;
            }
            finally
            {
                registeredHandle?.Unregister(null);

                tokenRegistration.Dispose();
            }
        }

        public static Task<bool> WaitOneAsync(this WaitHandle handle, TimeSpan timeout, CancellationToken cancellationToken)
        {
            // The cast truncates, so a 1.9 ms timeout waits 1 ms; Timeout.InfiniteTimeSpan becomes
            // -1, the infinite value.
            return handle.WaitOneAsync((int)timeout.TotalMilliseconds, cancellationToken);
        }

        public static Task<bool> WaitOneAsync(this WaitHandle handle, CancellationToken cancellationToken)
        {
            return handle.WaitOneAsync(Timeout.Infinite, cancellationToken);
        }

        public static bool WaitOne(this CancellationToken cancellationToken)
        {
            try
            {
                return cancellationToken.WaitHandle.WaitOne();
            }
            catch
            {
                // Any exception from the handle is reported as false, the same as a token that was
                // never signaled.
                return false;
            }
        }

        public static bool WaitOne(this CancellationToken cancellationToken, int timeout)
        {
            try
            {
                return cancellationToken.WaitHandle.WaitOne(timeout);
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}

/*
 * Lets a thread block on a wait handle until the handle is signalled or a CancellationToken fires.
 * It also wraps acquiring a mutex or semaphore in an IDisposable whose Dispose releases it once,
 * so a using block frees it. Cancellation, or a handle disposed during the wait, surfaces as
 * OperationCanceledException, and then nothing has been acquired.
 */
using System;
using System.Threading;

namespace CYNOTECManagedDevices.Onvif
{
    public static class WaitExtensions
    {
        public static IDisposable DisposableWait(this Mutex mutex, CancellationToken cancellationToken)
        {
            // A mutex can only be released by the thread that acquired it, so the returned object
            // must be disposed on that same thread.
            mutex.Wait(cancellationToken);
            return new MutexDisposer(mutex);
        }

        public static IDisposable DisposableWait(this SemaphoreSlim semaphore, CancellationToken cancellationToken)
        {
            // This calls SemaphoreSlim's own Wait(CancellationToken), because SemaphoreSlim is not
            // a WaitHandle and instance methods take precedence over these extensions.
            semaphore.Wait(cancellationToken);
            return new SemaphoreSlimDisposer(semaphore);
        }

        public static IDisposable DisposableWait(this Semaphore semaphore, CancellationToken cancellationToken)
        {
            semaphore.Wait(cancellationToken);
            return new SemaphoreDisposer(semaphore);
        }

        public static void Wait(this WaitHandle handle, CancellationToken cancellationToken)
        {
            try
            {
                // WaitAny returns the lowest signalled index, so when the handle and the token are
                // both signalled the handle is acquired and nothing is thrown.
                int index = WaitHandle.WaitAny(new[] { handle, cancellationToken.WaitHandle });
                if (index == 1)
                    throw new OperationCanceledException(cancellationToken);
            }
            catch (ObjectDisposedException)
            {
                throw new OperationCanceledException(cancellationToken);
            }
        }

        public static bool Wait(this WaitHandle handle, CancellationToken cancellationToken, int timeout)
        {
            try
            {
                int index = WaitHandle.WaitAny(new[] { handle, cancellationToken.WaitHandle }, timeout);
                if (index == 1)
                    throw new OperationCanceledException(cancellationToken);
                // False means the timeout passed with neither signalled; true means the handle was
                // acquired.
                return index != WaitHandle.WaitTimeout;
            }
            catch (ObjectDisposedException)
            {
                throw new OperationCanceledException(cancellationToken);
            }
        }

        private class MutexDisposer : IDisposable
        {
            private Mutex _mutex;

            public MutexDisposer(Mutex mutex)
            {
                _mutex = mutex;
            }

            public void Dispose()
            {
                // Clearing the field makes a second Dispose do nothing instead of releasing again.
                if (_mutex == null) return;
                _mutex.ReleaseMutex();
                _mutex = null;
            }
        }

        private class SemaphoreSlimDisposer : IDisposable
        {
            private SemaphoreSlim _semaphore;

            public SemaphoreSlimDisposer(SemaphoreSlim mutex)
            {
                _semaphore = mutex;
            }

            public void Dispose()
            {
                if (_semaphore == null) return;
                _semaphore.Release();
                _semaphore = null;
            }
        }

        private class SemaphoreDisposer : IDisposable
        {
            private Semaphore _semaphore;

            public SemaphoreDisposer(Semaphore mutex)
            {
                _semaphore = mutex;
            }

            public void Dispose()
            {
                if (_semaphore == null) return;
                _semaphore.Release();
                _semaphore = null;
            }
        }
    }
}

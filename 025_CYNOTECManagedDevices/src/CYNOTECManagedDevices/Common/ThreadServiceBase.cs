/*
 * Runs a subclass's DoWork on one background thread that can be started, stopped and restarted,
 * and reports its lifecycle through events. Start and Stop can be serialized by an optional
 * semaphore. The fields _cts and _thread are swapped under _lock, while cancelling, joining and
 * disposing happen outside it. A non-null _cts marks a worker as registered. Stop and Dispose
 * clear that state and wait for the thread to exit. Started, ExceptionOccurred and Stopped are
 * raised on the worker thread, not on the caller's thread.
 */
using System;
using System.Threading;

namespace CYNOTECManagedDevices.Common
{
    public abstract class ThreadServiceBase : IDisposable
    {
        /// <summary>
        /// Created only when useSemaphore is true; otherwise it stays null, which is why OnDispose
        /// uses a null-conditional call.
        /// </summary>
        private readonly SemaphoreSlim _exclusiveOp;
        /// <summary>
        /// Guards _cts, _thread and _disposed; it is held only for field swaps, never across Join
        /// or Cancel.
        /// </summary>
        private readonly object _lock = new object();
        private readonly bool _useSemaphore;
        /// <summary>
        /// Non-null while a worker is registered; StartInternal treats that as "already running"
        /// and refuses to start another.
        /// </summary>
        private CancellationTokenSource _cts;
        private volatile bool _disposed;
        private Thread _thread;

        protected ThreadServiceBase(bool useSemaphore = true)
        {
            _useSemaphore = useSemaphore;
            if (useSemaphore)
                _exclusiveOp = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// A subclass should end by observing the token: an OperationCanceledException carrying
        /// this token is treated as a normal stop, and anything else thrown is reported through
        /// ExceptionOccurred.
        /// </summary>
        protected abstract void DoWork(CancellationToken cancellationToken);

        /// <summary>
        /// Returns false while a live worker is registered; if the previous DoWork already
        /// returned, that run is cleaned up and a new one starts, returning true.
        /// </summary>
        public bool Start()
        {
            if (_useSemaphore)
            {
                _exclusiveOp.Wait();
                try
                {
                    return StartInternal();
                }
                finally
                {
                    _exclusiveOp.Release();
                }
            }

            return StartInternal();
        }

        /// <summary>
        /// Returns true only if a thread was registered, and blocks until that thread has exited.
        /// </summary>
        public bool Stop()
        {
            if (_useSemaphore)
            {
                _exclusiveOp.Wait();
                try
                {
                    return StopInternal();
                }
                finally
                {
                    _exclusiveOp.Release();
                }
            }

            return StopInternal();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public event EventHandler<ExceptionOccurredEventArgs> ExceptionOccurred;
        public event EventHandler Started;
        public event EventHandler<StoppedEventArgs> Stopped;

        protected virtual string GetThreadName()
        {
            return null;
        }

        protected virtual void OnDispose(bool disposing)
        {
            if (disposing) _exclusiveOp?.Dispose();
        }

        protected virtual void OnExceptionOccurred(ExceptionOccurredEventArgs e)
        {
            ExceptionOccurred?.Invoke(this, e);
        }

        protected virtual void OnStarted()
        {
            Started?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnStopped(StoppedEventArgs eventArgs)
        {
            Stopped?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// The flag is set under the lock so that only the first Dispose call stops the worker and
        /// runs OnDispose; StopInternal is called directly, bypassing the semaphore.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (_lock)
            {
                if (_disposed) return;
                _disposed = true;
            }

            StopInternal();
            OnDispose(disposing);
        }

        private bool StartInternal()
        {
            CancellationTokenSource taskToClean = null;
            CancellationToken cancellationToken;
            lock (_lock)
            {
                if (_disposed) throw new ObjectDisposedException(GetType().FullName);

                // A thread that finished on its own still leaves _cts set; clearing it here lets
                // the next check pass so the service can be restarted.
                if (_thread != null && !_thread.IsAlive)
                {
                    taskToClean = _cts;
                    _thread = null;
                    _cts = null;
                }

                if (_cts != null) return false;

                _cts = new CancellationTokenSource();
                cancellationToken = _cts.Token;
                // The token is captured in a local so the lambda never reads _cts, which a later
                // Stop or Start may replace; IsBackground keeps the thread from holding the
                // process open.
                _thread = new Thread(() => ThreadWorker(cancellationToken)) { IsBackground = true };
                _thread.Start();
            }

            // The stale source belongs to a finished thread, so it is cancelled and disposed
            // outside the lock without affecting the new run.
            if (taskToClean != null)
            {
                taskToClean.Cancel();
                taskToClean.Dispose();
            }

            return true;
        }

        private bool StopInternal()
        {
            Thread threadToJoin;
            CancellationTokenSource taskToClean;
            lock (_lock)
            {
                taskToClean = _cts;
                threadToJoin = _thread;
                _cts = null;
                _thread = null;
            }

            // Cancel comes before Join so DoWork can see the request and return; Dispose comes
            // after Join so the worker is done with the source.
            taskToClean?.Cancel();
            threadToJoin?.Join();

            taskToClean?.Dispose();
            return threadToJoin != null;
        }

        private void ThreadWorker(CancellationToken cancellationToken)
        {
            // Runs on the worker thread, so the name and every event raised below belong to that
            // thread.
            Thread.CurrentThread.Name = GetThreadName();

            OnStarted();
            try
            {
                DoWork(cancellationToken);
            }
            catch (OperationCanceledException er)
            {
                // Cancellation from this run's own token is the normal stop path and is not
                // reported; cancellation from any other token counts as a failure.
                if (er.CancellationToken != cancellationToken)
                    OnExceptionOccurred(new ExceptionOccurredEventArgs(er));
            }
            catch (Exception ex)
            {
                OnExceptionOccurred(new ExceptionOccurredEventArgs(ex));
            }
            finally
            {
                // Raised on every exit path; IsCancelled is true when Stop or Dispose cancelled
                // this run's token before the worker finished, and false when DoWork returned or
                // threw on its own.
                OnStopped(new StoppedEventArgs(cancellationToken.IsCancellationRequested));
            }
        }

        public class ExceptionOccurredEventArgs : EventArgs
        {
            public ExceptionOccurredEventArgs(Exception exception)
            {
                Exception = exception;
            }

            public Exception Exception { get; }
        }

        public class StoppedEventArgs : EventArgs
        {
            public StoppedEventArgs(bool isCancelled)
            {
                IsCancelled = isCancelled;
            }

            public bool IsCancelled { get; }
        }
    }
}

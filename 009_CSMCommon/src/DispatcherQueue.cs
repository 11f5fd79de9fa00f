/*
 * Runs queued actions one at a time on a dispatcher, posting each as its own dispatcher operation
 * so other work can run in between. Only the head of the queue has an operation pending. Invoke
 * runs that head and posts the next one. Cancel aborts the pending operation and drops the rest of
 * the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;

namespace CSM.Common
{
    public class DispatcherQueue
    {
        private readonly DispatcherPriority    _priority;
        private readonly Queue<Action>         _queuedActions   = new Queue<Action>();
        private readonly Dispatcher            _dispatcher;
        private DispatcherOperation            _invokedDispatcherOperation;

        /// <summary>
        /// With no dispatcher given, uses the calling thread's dispatcher and throws
        /// InvalidOperationException if that thread has none.
        /// </summary>
        public DispatcherQueue(DispatcherPriority priority = DispatcherPriority.Normal, Dispatcher dispatcher = null)
        {
            if (dispatcher == null)
            {
                dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
                if (dispatcher == null)
                {
                    throw new InvalidOperationException();
                }
            }
            _priority   = priority;
            _dispatcher = dispatcher;
        }

        public void QueueInvoke(Action action)
        {
            _queuedActions.Enqueue(action);
            // A count of one means the queue was empty and no operation is pending. Otherwise a
            // pending operation will reach this action in turn. Example: queuing A then B posts
            // one operation; after A runs, Invoke sees B left and posts the next.
            if (_queuedActions.Count == 1)
            {
                BeginInvoke();
            }
        }

        public void Cancel()
        {
            if (_invokedDispatcherOperation != null)
            {
                _invokedDispatcherOperation.Abort();
            }
            _queuedActions.Clear();
        }

        private void BeginInvoke()
        {
            // MUST invoke with _dispatcher.BeginInvoke(), in order to ensure safe cancelation with Abort() possibility 
            // (see Cancel()). For thread-safe queuing.
            _invokedDispatcherOperation = _dispatcher.BeginInvoke(_priority, new Action(Invoke));
        }

        private void Invoke()
        {
            // The head is dequeued before it runs. An action that queues into the now-empty queue
            // therefore posts a new operation itself, which replaces _invokedDispatcherOperation.
            // The comparison below detects that and avoids posting twice.
            var current = _invokedDispatcherOperation;
            _queuedActions.Dequeue().Invoke();
            if (_invokedDispatcherOperation != current)
            {
                // The action queued into an empty queue, which already scheduled the next operation.
                return;
            }
            if (_queuedActions.Count == 0)
            {
                _invokedDispatcherOperation = null;
            }
            else
            {
                BeginInvoke();
            }
        }
    }
}

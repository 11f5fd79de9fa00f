/*
 * Posts an action to the creating thread's dispatcher at most once per pending request. InvokeOnce
 * queues OnInvoking and sets _invoked, and later calls are ignored until the callback clears the
 * flag. Cancel clears it instead, so the queued callback returns without running the action.
 * InvokeOnce throws unless it is called on the dispatcher's thread.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace CSM.Common
{
    public class DispatcherInvoker
    {
        private readonly Dispatcher _dispatcher;
        private readonly DispatcherPriority _priority;
        private readonly Action _action;
        /// <summary>
        /// True from the moment InvokeOnce posts the callback until OnInvoking clears it or Cancel
        /// resets it.
        /// </summary>
        private bool _invoked;


        /// <summary>
        /// When true, _invoked stays set while the action runs, so InvokeOnce calls made inside the
        /// action are dropped. When false, the flag is cleared first, which lets the action queue
        /// another run.
        /// </summary>
        public bool InvokeWhileInvoking { get; set; } = true;


        public DispatcherInvoker(DispatcherPriority priority, Action action)
        {
            // 1. Dispatcher must be acquired by callee thread.
            _dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            if (_dispatcher == null)
            {
                // 2. Callee thread doesn't have associated Dispatcher instance.
                throw new InvalidOperationException();
            }
            _priority = priority;
            _action = action;
        }

        public DispatcherInvoker(Action action)
            : this(DispatcherPriority.Normal, action)
        {
        }

        public Dispatcher Dispatcher => _dispatcher;

        public void InvokeOnce()
        {
            // Calling thread must match dispatcher's thread.
            if (Thread.CurrentThread != _dispatcher.Thread)
            {
                throw new InvalidOperationException();
            }
            if (_invoked)
            {
                return;
            }
            _dispatcher.BeginInvoke(_priority, new Action(OnInvoking));
            _invoked = true;
        }

        /// <summary>
        /// A callback that is already posted still runs, but it sees false and skips the action. A
        /// later InvokeOnce posts a new callback.
        /// </summary>
        public void Cancel()
        {
            _invoked = false;
        }

        private void OnInvoking()
        {
            if (!_invoked)
            {
                return;
            }
            if (!InvokeWhileInvoking)
            {
                _invoked = false;
            }
            _action.Invoke();
            if (InvokeWhileInvoking)
            {
                _invoked = false;
            }
        }
    }
}

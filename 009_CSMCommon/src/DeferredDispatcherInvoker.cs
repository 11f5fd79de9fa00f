/*
 * Runs an action on a dispatcher after a timer interval and folds repeated requests into one run.
 * BeginDeferredInvoke lazily creates a single DispatcherTimer bound to the given dispatcher and
 * priority. OnDispatcherTimer stops that timer before running the action, so each start of the
 * timer yields one call. ExtendTimeout decides whether a new request restarts the countdown or
 * joins the one already running.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Ralsavel.Diagnostics;

namespace CSM.Common
{
    public class DeferredDispatcherInvoker
    {
        private readonly Dispatcher _dispatcher;
        private readonly DispatcherPriority _priority;
        private readonly TimeSpan _interval;
        private readonly Action _action;

        private DispatcherTimer _timer;

        public DeferredDispatcherInvoker(Dispatcher dispatcher, DispatcherPriority priority, TimeSpan interval, Action action)
        {
            if (dispatcher == null || action == null)
            {
                throw new ArgumentNullException();
            }
            _dispatcher = dispatcher;
            _priority = priority;
            _interval = interval;
            _action = action;
            ExtendTimeout = false;
        }

        /// <summary>
        /// Uses the calling thread's dispatcher. If that thread has none, FromThread gives null and
        /// the main constructor throws ArgumentNullException.
        /// </summary>
        public DeferredDispatcherInvoker(DispatcherPriority priority, TimeSpan interval, Action action)
            : this(Dispatcher.FromThread(Thread.CurrentThread), priority, interval, action)
        {
        }

        public DeferredDispatcherInvoker(TimeSpan interval, Action action)
            : this(DispatcherPriority.Normal, interval, action)
        {
        }

        public bool ExtendTimeout { get; set; }

        /// <summary>
        /// With ExtendTimeout on, stopping and starting again restarts the countdown, so the action
        /// runs one interval after the last request. With it off, a running timer is left alone, so
        /// the action runs one interval after the first request of a burst.
        /// </summary>
        public void BeginDeferredInvoke()
        {
            if (ExtendTimeout)
            {
                _timer?.Stop();
            }

            if (_timer == null)
            {
                _timer = new DispatcherTimer(_interval, _priority, OnDispatcherTimer, _dispatcher);
            }
            if (ExtendTimeout)
            {
                _timer.Start();
            }
            else if (!_timer.IsEnabled)
            {
                _timer.Start();
            }
        }

        public void CancelDeferredInvoke()
        {
            _timer?.Stop();
        }

        /// <summary>
        /// Stopping first makes the timer single-shot, so a request made inside the action starts a
        /// fresh countdown.
        /// </summary>
        private void OnDispatcherTimer(object sender, EventArgs e)
        {
            Trace.Assert(_timer.IsEnabled);
            _timer.Stop();
            _action.Invoke();
        }
    }
}

using System;
using System.Threading;

namespace SystemReports
{
    /// <summary>
    /// Sets TimerEvent when the interval has passed: once, or every interval when periodic. Stop
    /// also takes back a trigger that nobody has waited for yet.
    /// </summary>
    internal class IntervalTriggerTimer : IDisposable
    {
        private readonly AutoResetEvent _timerEvent = new AutoResetEvent(false);
        private readonly Timer _timer;
        private bool _isPeriodic;

        public IntervalTriggerTimer()
        {
            _timer = new Timer(OnTimer);
        }

        public WaitHandle TimerEvent => _timerEvent;

        public bool IsStarted { get; private set; }

        public void Start(TimeSpan interval, bool periodic)
        {
            _isPeriodic = periodic;
            IsStarted = true;
            _timer.Change(interval, periodic ? interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
            IsStarted = false;
            _timerEvent.Reset();
        }

        public void Dispose()
        {
            // Waits for a callback that is already running, so that it cannot set the event after
            // the event is disposed.
            using (var callbacksDone = new ManualResetEvent(false))
            {
                if (_timer.Dispose(callbacksDone))
                    callbacksDone.WaitOne();
            }
            _timerEvent.Dispose();
        }

        private void OnTimer(object state)
        {
            if (!_isPeriodic)
                IsStarted = false;
            _timerEvent.Set();
        }
    }
}

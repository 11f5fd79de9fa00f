/*
 * Starts a dedicated thread that runs a WPF dispatcher loop and exposes its Dispatcher. Dispose
 * shuts the loop down and waits for the thread to end.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace CSM.Common
{
    public class DispatcherThread : IDisposable
    {
        private Thread _thread;

        public DispatcherThread(string name)
        {
            _thread = new Thread(ThreadProc)
            {
                Name = name
            };
            // Waiting on the event means the constructor returns only after ThreadProc has set
            // Dispatcher, so the property is never read as null.
            using (var readyEvent = new ManualResetEvent(false))
            {
                _thread.Start(readyEvent);
                readyEvent.WaitOne();
            }
        }

        public DispatcherThread() : this(string.Empty)
        {
        }

        public Dispatcher Dispatcher { get; private set; }

        public void Dispose()
        {
            if (_thread == null)
            {
                return;
            }
            // Shuts down at Send priority, then Join waits until Run returns. Clearing _thread
            // makes a second Dispose do nothing.
            Dispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
            _thread.Join();
            _thread = null;
        }

        private void ThreadProc(object readyEventArg)
        {
            var readyEvent = (ManualResetEvent)readyEventArg;
            Dispatcher = Dispatcher.CurrentDispatcher;
            readyEvent.Set();
            Dispatcher.Run();
        }
    }
}

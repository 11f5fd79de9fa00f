/*
 * Turns the bootstrapper engine's asynchronous Detect, Plan and Apply operations into blocking
 * calls. Each method resets one shared event, subscribes a completion handler, starts the engine
 * operation, waits until that handler sets the event, then unsubscribes.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Threading;

namespace Install.Bootstrapper
{
    public class BootstrapperSynchronousManager
    {
        private readonly BootstrapperApplication _bootstrapper;

        /// <summary>
        /// Starts unsignaled; each blocking call resets it, and a completion handler sets it to
        /// release the wait.
        /// </summary>
        private readonly ManualResetEvent _waitHandle = new ManualResetEvent(false);

        public BootstrapperSynchronousManager(BootstrapperApplication bootstrapper)
        {
            _bootstrapper = bootstrapper;
        }

        /// <summary>
        /// Holds the status from the last Plan or Apply completion; Detect leaves it unchanged.
        /// </summary>
        public int Status { get; private set; }

        public void Apply()
        {
            _waitHandle.Reset();
            // Subscribing before starting the engine call ensures a completion raised quickly is
            // still caught.
            _bootstrapper.ApplyComplete += _bootstrapper_ApplyComplete;
            _bootstrapper.Engine.Apply(IntPtr.Zero);
            _waitHandle.WaitOne();
            // Removing the handler keeps subscriptions from piling up across repeated calls.
            _bootstrapper.ApplyComplete -= _bootstrapper_ApplyComplete;
        }

        public void Detect()
        {
            _waitHandle.Reset();
            _bootstrapper.DetectComplete += _bootstrapper_DetectComplete;
            _bootstrapper.Engine.Detect();
            _waitHandle.WaitOne();
            _bootstrapper.DetectComplete -= _bootstrapper_DetectComplete;
        }

        public void Plan(LaunchAction action)
        {
            _waitHandle.Reset();
            _bootstrapper.PlanComplete += _bootstrapper_PlanComplete;
            _bootstrapper.Engine.Plan(action);
            _waitHandle.WaitOne();
            _bootstrapper.PlanComplete -= _bootstrapper_PlanComplete;
        }

        void _bootstrapper_ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Status = e.Status;
            _waitHandle.Set();
        }

        private void _bootstrapper_DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            _waitHandle.Set();
        }

        void _bootstrapper_PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Status = e.Status;
            _waitHandle.Set();
        }
    }
}

/*
 * Collects objects from any thread and hands them to an action in batches, on the dispatcher of
 * the thread that built it. Each dispatch adds to a list under a lock and asks a
 * DeferredDispatcherInvoker to run OnInvoke after the interval. ExtendTimeout is left off, so a
 * batch closes one interval after its first object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Ralsavel.Diagnostics;

namespace CSM.Common
{
    public class ObjectListDeferredDispatcher<TObject>
    {
        private readonly DeferredDispatcherInvoker     _invoker;
        private readonly Action<List<TObject>>         _action;
        private readonly object                        _syncRoot = new object();

        private List<TObject>                          _objects = new List<TObject>();

        public ObjectListDeferredDispatcher(DispatcherPriority priority, TimeSpan interval, Action<List<TObject>> action)
        {
            // The invoker uses the constructing thread's dispatcher, so this class must be built
            // on a thread that has one.
            _invoker = new DeferredDispatcherInvoker(priority, interval, OnInvoke);
            _action  = action;
        }

        public void DispatchObject(TObject @object)
        {
            lock (_syncRoot)
            {
                _objects.Add(@object);
                _invoker.BeginDeferredInvoke();
            }
        }

        public void DispatchObjects(IEnumerable<TObject> objects)
        {
            lock (_syncRoot)
            {
                _objects.AddRange(objects);
                _invoker.BeginDeferredInvoke();
            }
        }

        private void OnInvoke()
        {
            var objects = new List<TObject>();
            lock (_syncRoot)
            {
                // The lists are swapped under the lock, so the action runs outside the lock on a
                // list nothing else writes to, while new objects go into the fresh list. An empty
                // batch is skipped.
                var tempList = _objects;
                _objects = objects;
                objects = tempList;
            }
            if (objects.Count == 0)
            {
                return;
            }
            _action.Invoke(objects);
        }
    }
}

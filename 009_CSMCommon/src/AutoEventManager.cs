/*
 * Subscribes handlers to events looked up by name through reflection and remembers each
 * subscription, so one Dispose call detaches them all. AddHandler finds the event on the source's
 * runtime type, attaches the delegate, then files it under a key made of source and event. Dispose
 * walks those keys, removes every filed delegate from its event, then forgets them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CSM.Common.Extensions;

namespace CSM.Common
{
    public class AutoEventManager : IDisposable
    {
        /// <summary>
        /// Dictionary key pairing a source object with one of its events; equality and hash use
        /// both parts, and compare sources through their own Equals.
        /// </summary>
        private class HandlerKey : IEquatable<HandlerKey>
        {
            public HandlerKey(object source, EventInfo eventInfo)
            {
                Source = source;
                EventInfo = eventInfo;
            }

            public object Source { get; }
            public EventInfo EventInfo { get; }

            public bool Equals(HandlerKey other)
            {
                if (other == null)
                    return false;

                if (ReferenceEquals(this, other))
                    return true;

                return Source.Equals(other.Source) && EventInfo.Equals(other.EventInfo);
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                if (ReferenceEquals(this, obj))
                    return true;

                if (obj.GetType() != GetType())
                    return false;

                return Equals((HandlerKey)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the two hashes; unchecked lets the multiply by 397 wrap instead of
                    // throwing when overflow checking is on.
                    return (Source.GetHashCode() * 397) ^ EventInfo.GetHashCode();
                }
            }
        }

        private readonly Dictionary<HandlerKey, List<Delegate>> _handlersCollection = new Dictionary<HandlerKey, List<Delegate>>();

        public void AddHandler(object source, string eventName, EventHandler handler)
        {
            AddHandler(source, eventName, (Delegate)handler);
        }

        public void AddHandler<TEventArgs>(object source, string eventName, EventHandler<TEventArgs> handler)
        {
            AddHandler(source, eventName, (Delegate)handler);
        }

        private void AddHandler(object source, string eventName, Delegate handler)
        {
            // Searches only the public events of the runtime type. An unknown name throws
            // ArgumentException, and the handler must match the event's delegate type for
            // AddEventHandler to accept it.
            var eventInfo = source.GetType().GetEvent(eventName);
            if (eventInfo == null)
                throw new ArgumentException($"{eventName} not found in {source.GetType()} type");

            eventInfo.AddEventHandler(source, handler);

            // Recorded only after the subscription succeeds; adding the same handler twice
            // subscribes it twice and later unsubscribes it twice.
            _handlersCollection.GetOrCreate(new HandlerKey(source, eventInfo)).Add(handler);
        }

        public void Dispose()
        {
            foreach (var keyValue in _handlersCollection)
            {
                foreach (var handler in keyValue.Value)
                {
                    keyValue.Key.EventInfo.RemoveEventHandler(keyValue.Key.Source, handler);
                }
            }

            // Emptied so a second Dispose does nothing and the manager can take new handlers
            // afterwards.
            _handlersCollection.Clear();
        }
    }
}

/*
 * Base class implementing INotifyPropertyChanged, with helpers that assign a backing field and
 * raise PropertyChanged only when the value really changes. SetProperty raises the event at once.
 * SetPropertyEx assigns at once but returns a PropertyChangedNotifier that raises the event on
 * Dispose, so further updates inside a using block finish before listeners hear of the change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;

namespace CSM.Common
{
    public class NotifyPropertyChanged : INotifyPropertyChanged, IRaisePropertyChanged
    {
        /// <summary>
        /// Subscribes through WPF's WeakEventManager, so the source's event does not keep the
        /// handler's target alive.
        /// </summary>
        public static void AddPropertyChangedWeakHandler<TEventSource>(TEventSource source,
                                                                       EventHandler<PropertyChangedEventArgs> handler)
            where TEventSource : INotifyPropertyChanged
        {
            WeakEventManager<TEventSource, PropertyChangedEventArgs>.AddHandler(source, nameof(PropertyChanged),
                                                                                handler);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged<TValue>(Expression<Func<TValue>> propertyLambda)
        {
            RaisePropertyChanged(ReflectionHelpers.GetPropertyName(propertyLambda));
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a setter can call it without
        /// arguments.
        /// </summary>
        public void RaiseCurrentPropertyChanged([CallerMemberName] string propertyName = "")
        {
            RaisePropertyChanged(propertyName);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Returns true only when EqualityComparer&lt;T&gt;.Default sees a difference; the event
        /// name comes from CallerMemberName.
        /// </summary>
        protected bool SetProperty<T>(ref T property, T value, [CallerMemberName] string propertyName = "")
        {
            if (Compare(property, value))
            {
                return false;
            }

            property = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected PropertyChangedNotifier SetPropertyEx<T>(ref T property, T value,
                                                           [CallerMemberName] string propertyName = "")
        {
            bool changed = !Compare(property, value);
            if (changed)
            {
                property = value;
            }

            return new PropertyChangedNotifier(this, propertyName, changed);
        }

        /// <summary>
        /// The default comparer honours IEquatable&lt;T&gt; and Equals overrides, so two distinct
        /// objects with equal values count as unchanged.
        /// </summary>
        private bool Compare<T>(T property, T value)
        {
            return EqualityComparer<T>.Default.Equals(property, value);
        }

        #region Nested type: PropertyChangedNotifier

        protected class PropertyChangedNotifier : IDisposable
        {
            private bool _disposed;
            private readonly NotifyPropertyChanged _sender;
            private readonly string _propertyName;

            public PropertyChangedNotifier(NotifyPropertyChanged sender, string propertyName, bool changed)
            {
                _sender = sender;
                _propertyName = propertyName;
                Changed = changed;
            }

            public bool Changed { get; private set; }

            /// <summary>
            /// Raises the event at most once, and only if the value changed; later Dispose calls do
            /// nothing.
            /// </summary>
            public void Dispose()
            {
                if (!_disposed)
                {
                    if (Changed)
                    {
                        _sender.RaisePropertyChanged(_propertyName);
                    }

                    _disposed = true;
                }
            }
        }

        #endregion
    }
}

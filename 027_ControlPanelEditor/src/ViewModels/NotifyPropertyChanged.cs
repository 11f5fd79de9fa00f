using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ControlPanelEditor.ViewModels
{
    /// <summary>
    /// Base class for the property notify changed
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        // event for the binding notification
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Adds a weakly referenced handler for a specified PropertyChanged event.
        /// </summary>
        /// <typeparam name="TEventSource">The type that the event occurs on.</typeparam>
        /// <param name="source">The instance from which the event occurs.</param>
        /// <param name="handler">The handler to attach.</param>
        public static void AddPropertyChangedWeakHandler<TEventSource>(TEventSource source, EventHandler<PropertyChangedEventArgs> handler)
            where TEventSource : INotifyPropertyChanged
        {
            // The source is held only weakly, so a listener attached here does not keep the view
            // model alive; the handler must be an instance or static method the manager can
            // re-create from its target.
            WeakEventManager<TEventSource, PropertyChangedEventArgs>.AddHandler(source, "PropertyChanged", handler);
        }

        /// <summary>
        /// Notifies that a property has changed.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        public void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Notifies that the current property has changed.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        public void RaiseCurrentPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Performs the <see cref="NotifyPropertyChanged.PropertyChangedEvent"/>.
        /// </summary>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/> instance.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copied to a local by the null-conditional operator, so a handler removed on another
            // thread between the check and the call cannot cause a null reference.
            this.PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Sets and raises the current property's.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>True if the value of the property has changed.</returns>
        protected bool SetProperty<T>(ref T property, T value, [CallerMemberName] string propertyName = "")
        {
            // Equal values raise nothing, which stops binding loops where a view writes back the
            // value it was just given.
            if (this.Compare(property, value))
                return false;

            property = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Sets the property extended. This will return a <see cref="PropertyChangedNotifier" /> to allow controlling
        /// when to raise the event.
        /// </summary>
        /// <typeparam name="T">The type of the property</typeparam>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>A <see cref="PropertyChangedNotifier" />.</returns>
        /// <seealso cref="ControlPanelEditor.ViewModels.NotifyPropertyChanged.PropertyChangedNotifier" />
        protected PropertyChangedNotifier SetPropertyEx<T>(ref T property, T value, [CallerMemberName] string propertyName = "")
        {
            // The field is updated at once, but the event waits until the returned notifier is
            // disposed, so dependent state can be set first inside a using block.
            bool changed = !this.Compare(property, value);
            if (changed)
                property = value;
            return new PropertyChangedNotifier(this, propertyName, changed);
        }

        /// <summary>
        /// Compare two variables.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <returns>True if both objects are the same.</returns>
        private bool Compare<T>(T property, T value)
        {
            // Uses Equals for the type, so reference types with value equality count as unchanged
            // even when a new instance is passed.
            return EqualityComparer<T>.Default.Equals(property, value);
        }

        /// <summary>
        /// Property changed notifier helper class.
        /// </summary>
        /// <seealso cref="IDisposable" />
        protected class PropertyChangedNotifier : IDisposable
        {
            /// <summary>
            /// The disposed
            /// </summary>
            private bool _disposed;

            /// <summary>
            /// The sender
            /// </summary>
            private readonly NotifyPropertyChanged _sender;
            /// <summary>
            /// The property name
            /// </summary>
            private readonly string _propertyName;

            /// <summary>
            /// Initializes a new instance of the <see cref="PropertyChangedNotifier"/> class.
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="propertyName">Name of the property.</param>
            /// <param name="changed">if set to <c>true</c> [changed].</param>
            public PropertyChangedNotifier(NotifyPropertyChanged sender, string propertyName, bool changed)
            {
                this._sender = sender;
                this._propertyName = propertyName;
                this.Changed = changed;
            }

            /// <summary>
            /// Is the value Changed.
            /// </summary>
            public bool Changed { get; private set; }

            /// <summary>
            /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
            /// </summary>
            public void Dispose()
            {
                // Disposing twice raises the event at most once.
                if (!this._disposed)
                {
                    // Nothing is raised when the value was equal to the old one.
                    if (this.Changed)
                        this._sender.RaisePropertyChanged(this._propertyName);
                    this._disposed = true;
                }
            }
        }
    }
}

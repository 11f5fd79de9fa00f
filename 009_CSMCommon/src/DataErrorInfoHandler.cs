/*
 * Validates properties through registered error functions and keeps an overall IsValid flag. Each
 * property's handlers run in registration order, and the first non-empty message becomes its
 * error. Per-property results are kept in a map, and IsValid is true only while no entry in it is
 * false. A change of IsValid makes WPF commands requery, then calls IsValidHandler and raises
 * IsValidChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CSM.Common.Extensions;

namespace CSM.Common
{
    public class DataErrorInfoHandler : NotifyPropertyChanged
    {
        private readonly Dictionary<string, List<Func<string>>> _propertyHandlers = new Dictionary<string, List<Func<string>>>();
        private readonly Dictionary<string, bool> _isPropertyValidMap = new Dictionary<string, bool>();

        private bool _isValid = true;
        public bool IsValid
        {
            get => _isValid;
            set
            {
                // Notifies only when SetProperty reports a change.
                if (SetProperty(ref _isValid, value))
                    OnIsValidChanged();
            }
        }

        public event EventHandler IsValidChanged;

        public Action<bool> IsValidHandler { get; set; }

        public void RegisterHandler(string property, Func<string> handler)
        {
            _propertyHandlers.GetOrCreate(property).Add(handler);
            // A new property counts as valid until it is first checked.
            if (!_isPropertyValidMap.ContainsKey(property))
                _isPropertyValidMap[property] = true;
        }

        public void RegisterHandlers(string[] properties, Func<string> handler)
        {
            foreach (var property in properties)
                RegisterHandler(property, handler);
        }

        public void RegisterHandler(string property, Func<bool> handler, string error)
        {
            // Example: a handler returning false with error "Required" yields "Required";
            // returning true yields null, meaning no error.
            RegisterHandler(property, () => handler() ? null : error);
        }

        public void RegisterHandlers(string[] properties, Func<bool> handler, string error)
        {
            foreach (var property in properties)
                RegisterHandler(property, handler, error);
        }

        public string CheckError(string property)
        {
            var error = ProcessHandlers(property);
            // An unregistered property yields null and is added to the map as valid.
            _isPropertyValidMap[property] = string.IsNullOrEmpty(error);
            IsValid = !_isPropertyValidMap.ContainsValue(false);

            return error;
        }

        public void CheckAllErrors()
        {            
            foreach (var property in _propertyHandlers.Keys)
            {
                var error = ProcessHandlers(property);
                _isPropertyValidMap[property] = string.IsNullOrEmpty(error);
            }

            // IsValid is set once after all properties are checked, so IsValidChanged fires at
            // most once per call.
            IsValid = !_isPropertyValidMap.ContainsValue(false);
        }

        protected virtual void OnIsValidChanged()
        {
            CommandManager.InvalidateRequerySuggested();
            IsValidHandler?.Invoke(IsValid);
            IsValidChanged?.Invoke(this,EventArgs.Empty);
        }

        private string ProcessHandlers(string property)
        {
            // A property with no handlers has no error.
            var handlers = _propertyHandlers.TryGetOrNull(property);
            if (handlers == null)
                return null;

            foreach (var handler in handlers)
            {
                var error = handler();
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            return null;
        }     
    }
}

/*
 * Edits a number as text for data binding. Input holds the raw string, and Value parses it.
 * IDataErrorInfo reports whether Input is a number within the optional Min and Max. Errors are
 * delegated to a DataErrorInfoHandler registered for the Input property, and its validity changes
 * are forwarded as IsValidChanged.
 */
using System;
using System.Globalization;
using CSM.Common.Properties;

namespace CSM.Common
{
    public class DoubleValue : NotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        private string _input;
        private readonly DataErrorInfoHandler _dataErrorInfoHandler = new DataErrorInfoHandler();
        /// <summary>
        /// Holds the last number assigned through Value, returned when Input does not parse. Typing
        /// into Input does not update it.
        /// </summary>
        private double _cachedValue;


        public event EventHandler IsValidChanged
        {
            add
            {
                _dataErrorInfoHandler.IsValidChanged += value;
            }
            remove
            {
                _dataErrorInfoHandler.IsValidChanged -= value;
            }
        }

        public bool IsValid => _dataErrorInfoHandler.IsValid;

        public string Input
        {
            get
            {
                return _input;
            }
            set
            {
                SetProperty(ref _input, value);
            }
        }

        public double? Min { get; set; }

        public double? Max { get; set; }

        public double Value
        {
            // Example: after Value = 5, setting Input to "abc" still reads back 5, while setting
            // Input to "7" reads 7.
            get => TryGetValue() ?? _cachedValue;
            set
            {
                // Formats with the current culture, the same culture double.TryParse uses in
                // TryGetValue.
                Input = value.ToString(CultureInfo.CurrentCulture);
                _cachedValue = value;
            }
        }


        public DoubleValue()
        {
            _dataErrorInfoHandler.RegisterHandler(nameof(Input), InputErrorHandler);
            // Sets Input to the formatted zero, so a new instance starts valid unless the bounds
            // exclude zero.
            Value = 0;
        }

        private double? TryGetValue()
        {
            double val;
            return double.TryParse(Input, out val)
                ? val
                : default(double?);
        }

        private bool IsInputValid()
        {
            var value = TryGetValue();
            if (value == null)
            {
                // Not a number.
                return false;
            }
            if (Min != null)
            {
                if (value < Min)
                {
                    return false;
                }
            }
            if (Max != null)
            {
                if (value > Max)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null when the input is valid. Otherwise the message depends only on which bounds
        /// are set, not on why the check failed. Example: with Min 0, Max 10 and Input "12", the
        /// min-max message is filled with 0 and 10. With no bounds, Input "x" gives the plain error
        /// message.
        /// </summary>
        private string InputErrorHandler()
        {
            return IsInputValid()
                ? null
                : Min != null
                ? Max != null
                    ? string.Format(Resources.STR_DoubleValue_Error_MinMax, Min, Max)
                    : string.Format(Resources.STR_DoubleValue_Error_Min, Min)
                : Max != null
                ? string.Format(Resources.STR_DoubleValue_Error_Max, Max)
                : Resources.STR_DoubleValue_Error;
        }

        /// <summary>
        /// Only per-property errors, reported through the indexer, are exposed.
        /// </summary>
        public string Error => null;

        public string this[string columnName] => _dataErrorInfoHandler.CheckError(columnName);
    }
}

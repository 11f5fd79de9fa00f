/*
 * Reads the values array of a multi-value converter one entry at a time, in order. It can also
 * check the array for null or DependencyProperty.UnsetValue entries.
 */
using System;
using System.Linq;
using System.Windows;

namespace CSM.Common
{
    public class MultiValueConverterValues
    {
        private readonly object[] _values;
        private int _index;

        public MultiValueConverterValues(object[] values)
        {
            if (values == null)
            {
                throw new ArgumentException();
            }

            _values = values;
            _index = 0;
        }

        public static bool FindNotSetOrNull(object[] values)
        {
            return values.Any(value => value == null || value == DependencyProperty.UnsetValue);
        }

        public bool FindNotSetOrNull()
        {
            return FindNotSetOrNull(_values);
        }

        /// <summary>
        /// Returns the value at the cursor and advances it; with three values, the fourth call
        /// throws ArgumentException.
        /// </summary>
        public object GetNext()
        {
            if (_index >= _values.Length)
            {
                throw new ArgumentException("Not enough parameters");
            }

            return _values[_index++];
        }

        /// <summary>
        /// A value that is not of type T throws InvalidCastException.
        /// </summary>
        public T GetNext<T>()
        {
            return (T) GetNext();
        }
    }
}

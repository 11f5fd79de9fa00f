using System;

namespace CYNOTECManagedDevices.Onvif
{
    /// <summary>
    /// Extensions for string operations that lack a comparison overload on this framework.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// String.Contains does not take a StringComparison parameter in .NET &lt; 5.0, so extend it. 
        /// See also https://stackoverflow.com/questions/7905308/string-contains-with-stringcomparison.
        /// </summary>
        public static bool Contains(this string source, string value, StringComparison stringComparison)
        {
            // An empty value matches at index 0, so it returns true; a null source throws.
            return source.IndexOf(value, stringComparison) >= 0;
        }
    }
}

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

        /// <summary>
        /// Drops the namespace prefix of each step of a topic or QName: "tns1:RuleEngine/tnsx:Line" gives
        /// "RuleEngine/Line". Null stays null.
        /// </summary>
        public static string RemoveNsPrefix(this string source)
        {
            if (source == null)
                return null;
            var steps = source.Split('/');
            for (int i = 0; i < steps.Length; i++)
            {
                int colon = steps[i].IndexOf(':');
                if (colon >= 0)
                    steps[i] = steps[i].Substring(colon + 1);
            }

            return string.Join("/", steps);
        }
    }
}

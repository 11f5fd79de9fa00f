/*
 * Groups command-line arguments under switches: an argument starting with '/' opens a key,
 * lower-cased, and the arguments that follow become its values.
 */
using System.Collections.Generic;
using System.Linq;
using Ralsavel.Diagnostics;
using CSM.Common.Extensions;

namespace CSM.Common
{
    public class CommandLineArguments
    {
        private readonly Dictionary<string, List<string>> _keysDictionary = new Dictionary<string, List<string>>();

        public CommandLineArguments(string[] args)
        {
            List<string> currentKeyParameters = null;
            foreach (var arg in args)
            {
                if (string.IsNullOrWhiteSpace(arg))
                    continue;

                if (arg[0] == '/')
                {
                    var key = arg.Substring(1).ToLower();
                    // A bare '/' is skipped without closing the previous key, so later values
                    // still go to that key.
                    if (string.IsNullOrWhiteSpace(key))
                        continue;

                    currentKeyParameters = new List<string>();
                    // A repeated key replaces its earlier list, so "/a 1 /a 2" leaves a with [2].
                    _keysDictionary[key] = currentKeyParameters;
                }
                else if (currentKeyParameters == null)
                {
                    // Values before any key go under the empty-string key. Only the first is kept;
                    // a later one hits Trace.Assert(false) and is dropped.
                    if (_keysDictionary.ContainsKey(string.Empty))
                        Trace.Assert(false);
                    else
                        _keysDictionary[string.Empty] = new List<string> {arg};
                }
                else
                {
                    currentKeyParameters.Add(arg);
                }
            }
        }

        public bool HasKey(string key)
        {
            return _keysDictionary.ContainsKey(key.ToLower());
        }

        public List<string> GetKeys()
        {
            return _keysDictionary.Keys.ToList();
        }

        public List<string> GetValues(string key)
        {
            // Lookups lower-case the key; a missing key gives a new empty list.
            return _keysDictionary.TryGetOrNull(key.ToLower()) ?? new List<string>();
        }

        public string GetLastValue(string key)
        {
            // Example: for x /Mode fast slow, GetLastValue("MODE") returns slow; a key with no
            // values gives an empty string.
            var values = GetValues(key);
            if (values.Count > 0)
                return values[values.Count - 1];

            return string.Empty;
        }
    }
}

/*
 * Reads and writes named registry values under one subkey path, checking HKEY_CURRENT_USER first
 * and then HKEY_LOCAL_MACHINE. Every read funnels into the private ReadValue, which returns the
 * first value whose runtime type is accepted, converted as needed, and otherwise falls back to the
 * caller's default. Writes go only to the current-user side, so later reads prefer them over
 * machine-wide values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace CSM.Common.Registry
{
    public class RegistryValues
    {
        private readonly string _currentUserRoot;
        private readonly string _localMachineRoot;

        public RegistryValues(string root = "")
        {
            // With root "Software\App" this gives "HKEY_CURRENT_USER\Software\App"; an empty root
            // leaves just the hive name.
            _currentUserRoot = Path.Combine("HKEY_CURRENT_USER", root);
            _localMachineRoot = Path.Combine("HKEY_LOCAL_MACHINE", root);
        }

        public object ReadObject(string value)
        {
            // No accepted types are given, so a value of any registry type is returned unchanged,
            // or null when it is absent from both roots.
            return ReadValue<object>(string.Empty, value, null, null, null);
        }

        public int ReadInteger(string key, string value, int defaultValue)
        {
            return ReadValue(key, value, defaultValue);
        }

        public int ReadInteger(string value, int defaultValue)
        {
            return ReadInteger(string.Empty, value, defaultValue);
        }

        public string ReadString(string key, string value, string defaultValue)
        {
            return ReadValue(key,
                             value,
                             defaultValue,
                             new[] { typeof(string), typeof(string[]) },
                             registryValue =>
                             {
                                 if (registryValue is string)
                                     return (string)registryValue;
                                 // A multi-string value is joined with a line break after every
                                 // element, including the last: {"a","b"} gives "a", newline, "b",
                                 // newline.
                                 var lines = (string[])registryValue;
                                 var sb = new StringBuilder();
                                 foreach (var s in lines)
                                     sb.AppendLine(s);
                                 return sb.ToString();
                             });
        }

        public string ReadString(string value, string defaultValue = null)
        {
            return ReadString(string.Empty, value, defaultValue);
        }
        
        public void WriteInteger(string key, string value, int integer)
        {
            Microsoft.Win32.Registry.SetValue(Path.Combine(_currentUserRoot, key),
                                              value,
                                              integer,
                                              RegistryValueKind.DWord);
        }

        private T ReadValue<T>(string key, string value, T defaultValue, Type[] acceptTypes, Func<object, T> converterFunc = null) 
        {
            foreach (var root in new[] { Path.Combine(_currentUserRoot, key), Path.Combine(_localMachineRoot, key) })
            {
                object result;
                try
                {
                    // With null as the default, both a missing value and a missing key read as
                    // null, so this root is skipped.
                    result = Microsoft.Win32.Registry.GetValue(root, value, null);
                    if (result == null)
                        continue;
                    if (acceptTypes != null)
                    {
                        var resultType = result.GetType();
                        // A value of another type is skipped rather than converted; for example, a
                        // number stored as a string does not satisfy ReadInteger.
                        if (acceptTypes.All(type => type != resultType))
                            continue;
                    }
                    return converterFunc != null ? converterFunc(result) : (T)result;
                }
                catch
                {
                    // Any exception, including a failed cast to T, moves on to the next root
                    // instead of propagating.
                    continue;
                }
            }
            return defaultValue;
        }

        private T ReadValue<T>(string key, string value, T defaultValue)
        {
            return ReadValue(key, value, defaultValue, new[] { typeof(T) });
        }
    }
}

/*
 * Static wrappers over the Windows registry that open a hive under an explicit RegistryView and
 * then create, read, write or delete a subkey or a value. The throwing methods report failure by
 * exception. The Try variants catch failures from the registry calls and return false, and the Get
 * variants return a caller-supplied default when the Try read fails. Reads can name the hive by
 * enum value, by trying several hives in order, or by a full path string such as
 * "HKEY_CURRENT_USER\Software\App".
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Managed.Common.Utils
{
    public class Registry
    {
        public static void CreateRegistryKey(RegistryHive registryHive, string keyName, RegistryView registryView)
        {
            RegistryKey root = RegistryKey.OpenBaseKey(registryHive, registryView);
            // Opening the key read-only first avoids asking for write access when the key already
            // exists; CreateSubKey then creates any missing intermediate keys.
            RegistryKey key = root.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree) ?? root.CreateSubKey(keyName);

            // This throws rather than returning a value, so TryCreateRegistryKey can turn the
            // failure into false.
            if (key == null)
                throw new Exception("Unable to create registry key");
        }

        public static void DeleteRegistryKey(RegistryHive registryHive, string keyName, RegistryView registryView)
        {
            RegistryKey root = RegistryKey.OpenBaseKey(registryHive, registryView);

            // throwOnMissingSubKey is false, so deleting an absent key does nothing.
            root.DeleteSubKeyTree(keyName, false);
        }

        public static void DeleteRegistryValue(RegistryHive registryHive, string keyName, string valueName, RegistryView registryView)
        {
            RegistryKey root = RegistryKey.OpenBaseKey(registryHive, registryView);
            RegistryKey key = root.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree);

            // A missing key is ignored without error, and DeleteValue with false also ignores a
            // missing value.
            if (key == null)
                return;

            key.DeleteValue(valueName, false);
        }

        /// <summary>
        /// The hive is parsed from the front of keyName; any parse or read failure, including a
        /// value of another type, returns defaultValue.
        /// </summary>
        public static T GetRegistryValue<T>(string keyName, string valueName, RegistryView registryView = RegistryView.Default, T defaultValue = default(T))
        {
            if (!TryGetRegistryValue(keyName, valueName, registryView, out T value))
                return defaultValue;

            return value;
        }

        public static T GetRegistryValue<T>(RegistryHive registryHive, string keyName, string valueName, RegistryView registryView = RegistryView.Default, T defaultValue = default(T))
        {
            if (!TryGetRegistryValue(registryHive, keyName, valueName, registryView, out T value))
                return defaultValue;

            return value;
        }

        /// <summary>
        /// Hives are tried in enumeration order and the first one that holds the value wins; for
        /// example, listing CurrentUser before LocalMachine lets a per-user setting override a
        /// machine setting.
        /// </summary>
        public static T GetRegistryValue<T>(IEnumerable<RegistryHive> registryHives, string keyName, string valueName, RegistryView registryView = RegistryView.Default, T defaultValue = default(T))
        {
            if (!TryGetRegistryValue(registryHives, keyName, valueName, registryView, out T value))
                return defaultValue;

            return value;
        }

        /// <summary>
        /// With RegistryValueKind.Unknown, SetValue picks the kind from the value's .NET type, for
        /// example DWord for an int and String for a string.
        /// </summary>
        public static void SetRegistryValue(RegistryHive registryHive, string keyName, string valueName, RegistryView registryView, object value, RegistryValueKind registryValueKind = RegistryValueKind.Unknown)
        {
            RegistryKey root = RegistryKey.OpenBaseKey(registryHive, registryView);
            // The write needs a writable handle, so both the open and the create request
            // ReadWriteSubTree.
            RegistryKey key = root.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree) ?? root.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (key == null)
                throw new Exception("Unable to create registry key");

            key.SetValue(valueName, value, registryValueKind);
        }

        public static bool TryCreateRegistryKey(RegistryHive registryHive, string keyName, RegistryView registryView)
        {
            try
            {
                // The key is created only when it is missing, so an existing key also returns
                // true.
                CreateRegistryKey(registryHive, keyName, registryView);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryDeleteRegistryKey(RegistryHive registryHive, string keyName, RegistryView registryView)
        {
            try
            {
                // This is the same call as DeleteRegistryKey, placed inside the catch-all.
                RegistryKey root = RegistryKey.OpenBaseKey(registryHive, registryView);

                root.DeleteSubKeyTree(keyName, false);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryDeleteRegistryValue(RegistryHive registryHive, string keyName, string valueName, RegistryView registryView)
        {
            try
            {
                DeleteRegistryValue(registryHive, keyName, valueName, registryView);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryGetRegistryValue<T>(string keyName, string valueName, RegistryView registryView, out T value)
        {
            try
            {
                // A string with no backslash, or with an unrecognized hive name, falls through to
                // the false result.
                if (TryParseRegistryKey(keyName, out RegistryHive registryHive, out string key))
                    return TryGetRegistryValue(registryHive, key, valueName, registryView, out value);
            }
            catch (Exception)
            {
            }

            value = default;

            return false;
        }

        public static bool TryGetRegistryValue<T>(RegistryHive registryHive, string keyName, string valueName, RegistryView registryView, out T value)
        {
            try
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, registryView))
                {
                    using (RegistryKey subKey = baseKey.OpenSubKey(keyName))
                    {
                        // Checking the value names first reports a missing value as false instead
                        // of casting GetValue's null result.
                        if (subKey != null && subKey.GetValueNames().Contains(valueName))
                        {
                            // The cast unboxes, so T must match the stored type exactly: a DWORD
                            // read as long throws, the exception is caught, and the method returns
                            // false.
                            value = (T)subKey.GetValue(valueName);

                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            value = default;

            return false;
        }

        public static bool TryGetRegistryValue<T>(IEnumerable<RegistryHive> registryHives, string keyName, string valueName, RegistryView registryView, out T value)
        {
            foreach (RegistryHive registryHive in registryHives)
            {
                // Each single-hive read already catches its own exceptions, so a hive that fails
                // just moves the search on to the next one.
                if (TryGetRegistryValue(registryHive, keyName, valueName, registryView, out value))
                    return true;
            }

            value = default;

            return false;
        }

        public static bool TryGetSubKey(RegistryHive registryHive, string keyName, RegistryView registryView, out RegistryKey value)
        {
            try
            {
                RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, registryView);

                // The returned key is read-only and left open; the caller owns it and must dispose
                // it.
                value = baseKey.OpenSubKey(keyName, writable: false);

                if (value != null)
                    return true;
            }
            catch
            {
            }

            value = null;

            return false;
        }

        public static bool TrySetRegistryValue(RegistryHive registryHive, string keyName, string valueName, RegistryView registryView, object value, RegistryValueKind registryValueKind = RegistryValueKind.Unknown)
        {
            try
            {
                SetRegistryValue(registryHive, keyName, valueName, registryView, value, registryValueKind);

                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool TryParseRegistryKey(string registryKey, out RegistryHive registryHive, out string key)
        {
            // The string is split at the first backslash only: "HKEY_USERS\A\B" gives the hive
            // text "HKEY_USERS" and the key "A\B".
            string[] parts = registryKey.Split(new[] { '\\' }, 2);

            if (parts.Length != 2)
            {
                // Out values must be assigned on every path; LocalMachine carries no meaning here
                // because false is returned.
                registryHive = RegistryHive.LocalMachine;
                key = null;
                return false;
            }

            key = parts[1];

            // Only full hive names match, and the match is case-sensitive; abbreviations such as
            // "HKLM" take the default branch and fail, with the out hive set to LocalMachine.
            switch (parts[0])
            {
                case "HKEY_LOCAL_MACHINE":
                    registryHive = RegistryHive.LocalMachine;
                    break;
                case "HKEY_CLASSES_ROOT":
                    registryHive = RegistryHive.ClassesRoot;
                    break;
                case "HKEY_CURRENT_CONFIG":
                    registryHive = RegistryHive.CurrentConfig;
                    break;
                case "HKEY_CURRENT_USER":
                    registryHive = RegistryHive.CurrentUser;
                    break;
                case "HKEY_DYN_DATA":
                    registryHive = (RegistryHive)unchecked((int)0x80000006); // DynData, absent from .NET Core
                    break;
                case "HKEY_PERFORMANCE_DATA":
                    registryHive = RegistryHive.PerformanceData;
                    break;
                case "HKEY_USERS":
                    registryHive = RegistryHive.Users;
                    break;
                default:
                    registryHive = RegistryHive.LocalMachine;
                    return false;
            }

            return true;
        }
    }
}

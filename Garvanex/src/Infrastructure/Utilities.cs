using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using Garvanex.Controls;
using Microsoft.Win32;

namespace Garvanex.Infrastructure.Utililities
{
    public static class Misc
    {
        /// <summary>
        /// The Windows version the process runs on. Elsewhere there is none to tell, and PlatformNotSupportedException
        /// says so.
        /// </summary>
        public static Version GetWindowsVersion()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                throw new PlatformNotSupportedException("Not running on Windows: " + Environment.OSVersion);
            return Environment.OSVersion.Version;
        }

        /// <summary>The size in bytes of all files in the folder and its subfolders.</summary>
        public static long CalculateDirectorySize(string path)
        {
            return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(x => x.Length);
        }

        /// <summary>Copies the file, making the target folder first and overwriting an older copy.</summary>
        public static void CopyFile(string source, string destination)
        {
            var directory = Path.GetDirectoryName(destination);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            File.Copy(source, destination, true);
        }

        /// <summary>The value under the key of the hive in the registry view; false when the key or the value is missing.</summary>
        public static bool TryGetRegistryValue<T>(RegistryHive hive, string key, string name, RegistryView view, out T value)
        {
            value = default(T);
            using (var root = RegistryKey.OpenBaseKey(hive, view))
            using (var subKey = root.OpenSubKey(key))
            {
                var data = subKey?.GetValue(name);
                if (!(data is T))
                    return false;
                value = (T)data;
                return true;
            }
        }

        /// <summary>The value under the key of the hive in the registry view, or the default when there is none.</summary>
        public static T GetRegistryValue<T>(RegistryHive hive, string key, string name, RegistryView view, T defaultValue)
        {
            return TryGetRegistryValue(hive, key, name, view, out T value) ? value : defaultValue;
        }
    }

    public static class CollectionHelpers
    {
        public static int IndexOfFirst<T>(IEnumerable<T> items, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in items)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }
    }

    public static class ReflectionHelpers
    {
        /// <summary>The folder the assembly was loaded from.</summary>
        public static string GetDirectoryName(Assembly assembly)
        {
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>Adds or overwrites every entry of the other dictionary.</summary>
        public static void AddFrom<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            foreach (var pair in other)
                dictionary[pair.Key] = pair.Value;
        }

        public static IDictionary<string, object> ToDictionary(this ResourceSet resourceSet)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry entry in resourceSet)
                result[(string)entry.Key] = entry.Value;
            return result;
        }


        /// <summary>Stops the list's change events until the result is disposed, then raises one Reset.</summary>
        public static IDisposable SuspendListChangedEvents<T>(this BindingList<T> list)
        {
            var raise = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            return new ResumeListChangedEvents(() =>
            {
                list.RaiseListChangedEvents = raise;
                if (raise)
                    list.ResetBindings();
            });
        }

        private sealed class ResumeListChangedEvents : IDisposable
        {
            private Action _resume;

            public ResumeListChangedEvents(Action resume)
            {
                _resume = resume;
            }

            public void Dispose()
            {
                _resume?.Invoke();
                _resume = null;
            }
        }

        public static int IndexOfFirst<T>(this IList<T> list, Func<T, bool> predicate)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (predicate(list[i]))
                    return i;
            }
            return -1;
        }
    }

    public static class SynchronizationContextExtensions
    {
        /// <summary>Runs the action on the context and waits for it; without a context it runs here.</summary>
        public static void Send(SynchronizationContext context, Action action)
        {
            if (context == null)
                action();
            else
                context.Send(x => action(), null);
        }

        public static void Post(this SynchronizationContext context, Action action)
        {
            context.Post(x => action(), null);
        }

        /// <summary>Runs the function on the context and completes with its result.</summary>
        public static Task<T> PostAsync<T>(this SynchronizationContext context, Func<T> function)
        {
            var completion = new TaskCompletionSource<T>();
            context.Post(x =>
            {
                try
                {
                    completion.SetResult(function());
                }
                catch (Exception exception)
                {
                    completion.SetException(exception);
                }
            }, null);
            return completion.Task;
        }
    }
}

namespace Garvanex.Infrastructure.Localization
{
    /// <summary>The product's branding strings (product, monitor, companion product and manufacturer names) for "[Tag]" expansion.</summary>
    public static class Oem
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager("Garvanex.Properties.Oem", typeof(Oem).Assembly);
    }

    public static class CultureInfoConfiguration
    {
        /// <summary>The culture the UI is to use: the user's UI culture.</summary>
        public static CultureInfo GetPreferredCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}

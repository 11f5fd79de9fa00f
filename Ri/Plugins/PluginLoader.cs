using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ri.Plugins
{
    /// <summary>Loads a plug-in assembly and creates its first public class that implements T.</summary>
    public static class PluginLoader
    {
        public static T Load<T>(string path) where T : class
        {
            // Callers build the path with either separator; the file system here takes its own.
            path = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
            Assembly assembly = Assembly.LoadFrom(path);
            Type type = assembly.GetExportedTypes().FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
            if (type == null)
                throw new TypeLoadException($"{path} holds no class implementing {typeof(T).FullName}.");
            return (T)Activator.CreateInstance(type);
        }
    }
}

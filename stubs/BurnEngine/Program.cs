// Stand-in for the WiX v3 Burn engine: the bundle executable's command line.
using System;
using System.IO;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BurnEngine
{
    /// <summary>
    /// BurnEngine.exe [/install | /modify | /repair | /uninstall] [/passive | /quiet] [-bundle FOLDER] [-machine FOLDER]:
    /// runs the bundle (default Bundles/Server beside the program) on the simulated machine (default
    /// BurnEngineStandIn under the user's local application data) and exits with the bootstrapper's exit code.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var action = LaunchAction.Install;
            var display = Display.Full;
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var bundle = Path.Combine(baseDirectory, "Bundles", "Server");
            var machine = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BurnEngineStandIn");
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i].ToLowerInvariant())
                {
                    case "/install": action = LaunchAction.Install; break;
                    case "/modify": action = LaunchAction.Modify; break;
                    case "/repair": action = LaunchAction.Repair; break;
                    case "/uninstall": action = LaunchAction.Uninstall; break;
                    case "/passive": display = Display.Passive; break;
                    case "/quiet": display = Display.None; break;
                    case "-bundle": bundle = args[++i]; break;
                    case "-machine": machine = args[++i]; break;
                    default:
                        Console.Error.WriteLine("Unknown argument " + args[i]);
                        return 87;
                }
            }
            if (!Directory.Exists(bundle) && Directory.Exists(Path.Combine(baseDirectory, "Bundles", bundle)))
                bundle = Path.Combine(baseDirectory, "Bundles", bundle);

            var engine = Run(new Bundle(bundle), new MachineState(machine), action, display);
            Console.WriteLine("Exit code {0}, log {1}", engine.Item1, engine.Item2.LogFile);
            return engine.Item1;
        }

        /// <summary>
        /// Lays the bundle's application data beside the bootstrapper application, as Burn extracts it with the
        /// application, and runs the engine.
        /// </summary>
        public static Tuple<int, Engine> Run(Bundle bundle, MachineState machine, LaunchAction action, Display display)
        {
            var applicationFolder = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bundle.Folder, Bundle.ApplicationDataFile), Path.Combine(applicationFolder, Bundle.ApplicationDataFile), true);
            var engine = new Engine(bundle, machine, action, display);
            return Tuple.Create(engine.Run(), engine);
        }
    }
}

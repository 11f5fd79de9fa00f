using System;
using System.IO;
using IxriVex.Serialization;

namespace IxriVexHost
{
    /// <summary>
    /// IxriVexHost FOLDER [DBCONFIG.json]: opens the store on FOLDER and answers each line of
    /// standard input (one JSON text) with one line on standard output.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: IxriVexHost FOLDER [DBCONFIG.json]");
                return 2;
            }

            var config = args.Length > 1 ? Serializer.Deserialize<DbConfig>(File.ReadAllText(args[1])) : new DbConfig();

            using (var handler = new RequestHandler(args[0], config))
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        Console.Out.WriteLine(handler.Handle(line));
                        Console.Out.Flush();
                    }
                }
            }
            return 0;
        }
    }
}

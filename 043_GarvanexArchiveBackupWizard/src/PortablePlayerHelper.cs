/*
 * Reports how large each portable player variant is and copies a chosen variant to a destination.
 * Sizes are computed once on a background task held in a Lazy. The static constructor starts that
 * task as soon as the type is first used, and later callers share the same task.
 * PortablePlayerInfo collects the file list and the failures that PortablePlayerCopy fills in for
 * one option.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garvanex.Data.PortablePlayer;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public class PortablePlayerHelper
    {
        private static readonly Lazy<Task<Dictionary<PortablePlayerOption, long>>> LazyTask = 
            new Lazy< Task <Dictionary<PortablePlayerOption, long>>>(()=> Task.Run(() => GetPortablePlayerSizesInternal()));

        static PortablePlayerHelper()
        {
            // Reading Value here only starts the task; the result is not awaited.
            var task = LazyTask.Value;
        }
        /// <summary>
        /// Returns the size of portable player application.
        /// </summary>
        public static Dictionary<PortablePlayerOption, long> PortablePlayerSizes => GetPortablePlayerSizesAsync().Result;

        public static void CopyPortablePlayer(PortablePlayerOption option, string destination)
        {
            var info = new PortablePlayerInfo(option);
            PortablePlayerCopy.GetPortablePlayerCopyInfo(destination, info.PortablePlayerOption.HasFlag(PortablePlayerOption.X86), info.PortablePlayerOption.HasFlag(PortablePlayerOption.X64), info.Files, info.Failures);
            // The first reported failure aborts the method before the copy loop, so no file is
            // copied when building the copy list reported any failure.
            if (info.Failures.Count > 0)
                throw new Exception(info.Failures.First());

            foreach (var file in info.Files)
                Misc.CopyFile(file.Source, file.Destination);
        }

        public static Task<Dictionary<PortablePlayerOption, long>> GetPortablePlayerSizesAsync()
        {
            return LazyTask.Value;
        }

        private static Dictionary<PortablePlayerOption, long> GetPortablePlayerSizesInternal()
        {
            try
            {
                var options = new List<PortablePlayerInfo>
                {
                    new PortablePlayerInfo(PortablePlayerOption.X86)
                };
                // The X86 variant is always measured; the X64 and combined variants are measured
                // only in a 64-bit process.
                if (Environment.Is64BitProcess)
                {
                    options.Add(new PortablePlayerInfo(PortablePlayerOption.X64));
                    options.Add(new PortablePlayerInfo(PortablePlayerOption.X86X64));
                }
                foreach (var option in options)
                {
                    try
                    {
                        PortablePlayerCopy.GetPortablePlayerCopyInfo("", option.PortablePlayerOption.HasFlag(PortablePlayerOption.X86), option.PortablePlayerOption.HasFlag(PortablePlayerOption.X64), option.Files, option.Failures);
                        // An option counts only when it reported no failures. If the call throws,
                        // Success stays false and the option is left out of the result.
                        option.Success = option.Failures.Count == 0;
                    }
                    catch (Exception)
                    {
                    }
                }
                // The result maps each successful option to the summed byte length of its source
                // files; for example, sources of 3 MB and 5 MB give 8 MB.
                return options.Where(x => x.Success).ToDictionary(x => x.PortablePlayerOption, x => x.CalculateTotalLength());
            }
            finally
            {
            }
        }
    }

    internal class PortablePlayerInfo
    {
        public List<PortablePlayerCopy.CopyInfo> Files { get; } = new List<PortablePlayerCopy.CopyInfo>();
        public PortablePlayerInfo(PortablePlayerOption portablePlayerOption)
        {
            PortablePlayerOption = portablePlayerOption;
        }

        public List<string> Failures { get; } = new List<string>();
        public PortablePlayerOption PortablePlayerOption { get; }

        /// <summary>
        /// Reads the length of each source file from disk at the time of the call.
        /// </summary>
        public long CalculateTotalLength() => Files.Sum(copyInfo => new System.IO.FileInfo(copyInfo.Source).Length);
   
        public bool Success { get; set; }
    }
}

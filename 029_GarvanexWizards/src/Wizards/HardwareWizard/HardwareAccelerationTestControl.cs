/*
 * Extension helpers that read and edit a hardware-acceleration test configuration, plus a small
 * event-args type that carries a log line with its severity. Adapters in the configuration's list
 * are added, found, removed and reordered by matching interfaceId, so that value acts as their
 * key. The adapters' unsigned integer flags are turned into booleans and back, and a pass, fail or
 * unknown status is derived from an adapter's stored result codes. ToAdapter copies detected GPU
 * data into a new configuration Adapter with a zero result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using DirectX.Performance;
using Newtonsoft.Json;

namespace Garvanex.Wizards.Wizards.HardwareWizard
{
    /// <summary>
    /// Carries one log line and its severity; both values are fixed by the constructor because the
    /// setters are private.
    /// </summary>
    public class LogLineEventArgs : EventArgs
    {
        public LogLineEventArgs(string text, EventSeverity severity)
        {
            Text = text;
            Severity = severity;
        }

        public EventSeverity Severity { get; private set; }

        public string Text { get; private set; }
    }
    
    public static class ConfigurationHelpers
    {
        public static void AddOrUpdateAdapter(this Configuration configuration,
                                              Adapter adapter)
        {
            int index = configuration.adapterArray.IndexOfFirst(x => x.interfaceId == adapter.interfaceId);
            // A negative index means no adapter has this interfaceId, so the adapter is appended;
            // otherwise the match is replaced in place and keeps its position in the list.
            if (index < 0)
            {
                configuration.adapterArray.Add(adapter);
            }
            else
            {
                configuration.adapterArray[index] = adapter;
            }
        }
        
        public static Adapter GetAdapter(this Configuration configuration,
                                         string interfaceId)
        {
            // Returns null when no adapter has this interfaceId.
            return configuration.adapterArray.FirstOrDefault(x => x.interfaceId == interfaceId);
        }
        
        public static bool GetCanDecode(this Adapter adapter)
        {
            // Each flag is stored as an unsigned integer, and any non-zero value reads as true.
            return adapter.canDecode != 0;
        }

        public static bool GetH265Supported(this Adapter adapter)
        {
            return adapter.h265Supported != 0;
        }

        public static bool GetCanRender(this Adapter adapter)
        {
            return adapter.canRender != 0;
        }

        public static bool GetDecode(this Adapter adapter)
        {
            return adapter.decode != 0;
        }

        public static bool GetDecodeH265(this Adapter adapter)
        {
            return adapter.h265Enabled != 0;
        }

        public static bool GetRender(this Adapter adapter)
        {
            return adapter.render != 0;
        }
        
        public static GpuStatus GetStatus(this Adapter adapter)
        {
            if (adapter == null) throw new ArgumentNullException("adapter");

            // The checks run in order: an unsupported adapter wins over any result code, and a
            // negative overall result wins over per-test results.
            if (adapter.supported == 0) return GpuStatus.Unsupported;
            if ((int)adapter.result < 0) return GpuStatus.Failed;

            if (adapter.performanceArray == null || adapter.performanceArray.Count == 0)
            {
                // With no performance data, a positive result code counts as failed and zero as
                // unknown; for example, a fresh adapter from ToAdapter reports Unknown here if it
                // is marked supported.
                return ((int)adapter.result > 0) ? GpuStatus.Failed : GpuStatus.Unknown;
            }
            
            // The first non-null result with a non-negative code makes the adapter pass, so
            // results of -1 then 0 give Passed. If every result is null or negative, the status is
            // Failed.
            foreach (Performance performance in adapter.performanceArray)
            {
                if (performance.resultArray == null) continue;
                foreach (Result result in performance.resultArray)
                {
                    if (result == null) continue;
                    if ((int)result.result < 0) continue;
                    return GpuStatus.Passed;
                }
            }

            return GpuStatus.Failed;
        }
        
        public static Codec[] GetSupportedCodecs(this Adapter adapter)
        {
            if (adapter == null) throw new ArgumentNullException("adapter");
            // H264 is always listed, and H265 is added only when h265Supported is non-zero.
            return (adapter.h265Supported == 0) ? new Codec[] { Codec.H264 } : new Codec[] { Codec.H264, Codec.H265 };
        }

        /// <summary>
        /// Removes an adapter from the configuration.
        /// </summary>
        public static void RemoveAdapter(
            this Configuration configuration,
            string interfaceId)
        {
            configuration.adapterArray.RemoveAll(x => x.interfaceId == interfaceId);
        }

        /// <summary>
        /// Removes all adapters that cannot decode.
        /// </summary>
        public static void RemoveNonDecodingAdapters(this Configuration configuration)
        {
            var installedAdapters = configuration.adapterArray.Select(x => x.interfaceId);
            var decoders = configuration.testParameters.decodeAdapterInterfaceIdArray;

            // ToArray takes the ids before RemoveAll changes the list, because the query over
            // adapterArray is lazy and would otherwise run while the list is being modified.
            // Except also drops duplicate ids.
            foreach (var interfaceId in installedAdapters.Except(decoders).ToArray())
            {
                configuration.adapterArray.RemoveAll(x => x.interfaceId == interfaceId);
            }
        }

        /// <summary>
        /// Changes the index for the adapter.
        /// </summary>
        public static bool Reorder(this Configuration configuration, string interfaceId, int index)
        {
            // An index outside the list returns false and leaves the list unchanged.
            if (index >= configuration.adapterArray.Count) return false;
            if (index < 0) return false;

            // Returns true without moving anything if the adapter already sits at the target
            // index.
            if (configuration.adapterArray[index].interfaceId == interfaceId) return true;

            int currentIndex = configuration.adapterArray.IndexOfFirst(x => x.interfaceId == interfaceId);

            // cannot reorder the first entry.
            if (currentIndex <= 0) return false;

            // no change.
            if (currentIndex == index) return true;

            Adapter adapter = configuration.adapterArray[currentIndex];
            
            // Removing before inserting shifts the later entries. For [A, B, C], Reorder(C, 0)
            // removes C at index 2, then inserts it at 0 to give [C, A, B].
            configuration.adapterArray.RemoveAt(currentIndex);
            configuration.adapterArray.Insert(index, adapter);

            return true;
        }

        /// <summary>
        /// Changes the can decode flag for the adapter.
        /// </summary>
        public static void SetCanDecode(this Adapter adapter, bool value)
        {
            // Writes exactly 1 or 0, which GetCanDecode reads back as true or false.
            adapter.canDecode = (value) ? 1u : 0u;
        }
        
        /// <summary>
        /// Changes the can render flag for the adapter.
        /// </summary>
        public static void SetCanRender(this Adapter adapter, bool value)
        {
            adapter.canRender = (value) ? 1u : 0u;
        }
        
        /// <summary>
        /// Changes the decode flag for the adapter.
        /// </summary>
        public static void SetDecode(this Adapter adapter, bool value)
        {
            adapter.decode = (value) ? 1u : 0u;
        }
        
        /// <summary>
        /// Changes the render flag for the adapter.
        /// </summary>
        public static void SetRender(this Adapter adapter, bool value)
        {
            adapter.render = (value) ? 1u : 0u;
        }

        /// <summary>
        /// Converts detected adapter data to the adapter class used in the configuration.
        /// </summary>
        public static Adapter ToAdapter(this GpuAdapterData data)
        {
            // Only identity and driver fields are copied, so the flags and performance data keep
            // whatever values a new Adapter starts with.
            var adapter = new Adapter();

            adapter.interfaceId = data.interfaceId;
            adapter.luidLow = data.luidLow;
            adapter.luidHigh = (uint)data.luidHigh;
            adapter.vendorId = data.vendorId;
            adapter.name = data.description;
            adapter.driverName = data.driverName;
            adapter.driverDate = data.driverDate;
            adapter.driverVersion = data.driverVersion;
            adapter.deviceId = data.deviceId;
            adapter.index = (uint)data.enumIndex;
            // A zero result means GetStatus sees neither a failure code nor a positive code until
            // testing fills in results.
            adapter.result = 0;

            return adapter;
        }
    }
}

// Stand-in for DecoderPerformance of the product's native GPU test library. The machine has no graphics adapters to
// drive, so Tester reports the adapters listed in GpuTestAdapters.json beside the program (or in the file that the
// GPU_TEST_ADAPTERS variable names) and computes each decode test from the adapter's listed decode capacity and the
// test parameters it is handed; the results come through the TestEventHandler callbacks from a worker thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DirectX.Performance;
using Newtonsoft.Json;

namespace DecoderPerformance
{
    /// <summary>The callbacks of a running test.</summary>
    public interface TestEventHandler
    {
        void OnTestStarted(TestParameters testParameters);
        void OnDisplayDetected(Display display);
        void OnAdapterTestStarted(Adapter adapter);
        void OnAdapterEngineMappingDetected(Adapter adapter, int engineType, int result);
        void OnAdapterInputTestStarted(Adapter adapter, int inputWidth, int inputHeight);
        void OnAdapterInputTestCompleted(Adapter adapter, int inputWidth, int inputHeight, DirectX.Performance.Performance newPerformance);
        void OnAdapterTestProgress(Adapter adapter, uint progress);
        void OnAdapterTestCompleted(Adapter adapter);
        void OnTraceMessage(string message, int result);
        void OnTestCompleted(int result);
    }

    public sealed class Tester : IDisposable
    {
        private const uint ErrorNoInterface = 0x80004002;
        private const uint ErrorFail = 0x80004005;
        private const uint ErrorAbort = 0x80004004;

        private static readonly (uint Type, int Width, int Height)[] Inputs = { (0, 1920, 1080), (0, 3840, 2160), (1, 1920, 1080), (1, 3840, 2160) };

        private readonly AdapterFile _file = AdapterFile.Load();
        private Thread _thread;
        private volatile bool _stop;

        public StatisticsData GetStatisticsData(int timeoutMilliseconds)
        {
            return new StatisticsData { adapterDataArray = _file.adapters.Select((x, i) => x.ToData(i)).ToArray() };
        }

        public string GetDefaultAdapterInterfaceId()
        {
            var index = _file.adapters.FindIndex(x => x.isDefault);
            return index < 0 ? null : _file.adapters[index].ToData(index).interfaceId;
        }

        public void Start(TestEventHandler handler, TestParameters parameters)
        {
            Stop();
            _stop = false;
            _thread = new Thread(() => Run(handler, parameters)) { IsBackground = true, Name = "GPU test" };
            _thread.Start();
        }

        public void Stop()
        {
            _stop = true;
            _thread?.Join();
            _thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Run(TestEventHandler handler, TestParameters parameters)
        {
            handler.OnTestStarted(parameters);
            foreach (var display in _file.displays)
                handler.OnDisplayDetected(new Display { name = display.name, primary = display.primary ? 1u : 0u });

            var ids = parameters.decodeAdapterInterfaceIdArray.ToList();
            if (parameters.renderAdapterInterfaceId != null && !ids.Contains(parameters.renderAdapterInterfaceId))
                ids.Add(parameters.renderAdapterInterfaceId);

            var result = 0;
            for (var i = 0; i < _file.adapters.Count && !_stop; i++)
            {
                var entry = _file.adapters[i];
                var data = entry.ToData(i);
                if (!ids.Contains(data.interfaceId))
                    continue;
                var adapter = ToAdapter(entry, data, parameters);
                handler.OnAdapterTestStarted(adapter);
                handler.OnAdapterEngineMappingDetected(adapter, (int)GpuAdapterData.EngineType.Engine3D, 0);
                handler.OnAdapterEngineMappingDetected(adapter, (int)GpuAdapterData.EngineType.VideoDecode, entry.canDecode ? 0 : unchecked((int)ErrorNoInterface));

                if (!parameters.decodeAdapterInterfaceIdArray.Contains(data.interfaceId))
                {
                    handler.OnAdapterTestProgress(adapter, 100);
                }
                else if (!entry.canDecode)
                {
                    adapter.result = ErrorNoInterface;
                    handler.OnAdapterTestProgress(adapter, 100);
                }
                else
                {
                    var inputs = Inputs.Where(x => x.Type == 0 || entry.h265).ToArray();
                    for (var n = 0; n < inputs.Length && !_stop; n++)
                    {
                        var input = inputs[n];
                        handler.OnAdapterInputTestStarted(adapter, input.Width, input.Height);
                        handler.OnAdapterInputTestCompleted(adapter, input.Width, input.Height, Measure(entry, input.Type, input.Width, input.Height, parameters));
                        handler.OnAdapterTestProgress(adapter, (uint)((n + 1) * 100 / inputs.Length));
                    }
                    if (_stop)
                        adapter.result = ErrorAbort;
                }
                adapter.testTime = (uint)Environment.TickCount;
                handler.OnAdapterTestCompleted(adapter);
                if ((int)adapter.result < 0 && adapter.result != ErrorNoInterface)
                    result = (int)adapter.result;
            }
            handler.OnTestCompleted(_stop ? unchecked((int)ErrorAbort) : result);
        }

        /// <summary>
        /// Doubles the decoder count until the load passes 100 %: one decoder of this input at 1000 / frameDelay frames a
        /// second (one key frame a second with keyFrameOnly) takes this share of the adapter's capacity, given in
        /// 1080p H.264 streams at 25 frames a second. Each step takes duration × 25 ms.
        /// </summary>
        private Performance Measure(AdapterEntry entry, uint inputType, int width, int height, TestParameters parameters)
        {
            var performance = new Performance { inputType = inputType, inputWidth = width, inputHeight = height };
            var framesPerSecond = parameters.keyFrameOnly != 0 ? 1.0 : 1000.0 / Math.Max(1u, parameters.frameDelay);
            var cost = (double)width * height / (1920 * 1080) * framesPerSecond / 25 * (inputType == 1 ? 1.5 : 1);
            var capacity = Math.Max(entry.decodeCapacity, 0.0001);
            for (uint decoders = 1; decoders <= 64 && !_stop; decoders *= 2)
            {
                Thread.Sleep((int)parameters.duration * 25);
                var usage = decoders * cost / capacity * 100;
                var frameSize = (ulong)(width * height / 8);
                performance.resultArray.Add(new Result
                {
                    result = usage <= 100 ? 0u : ErrorFail,
                    decoderCount = decoders,
                    systemUsageDecoder = Math.Min(usage, 100),
                    processUsageDecoder = Math.Min(usage, 100) * 0.95,
                    systemUsage3d = Math.Min(usage / 4, 100),
                    processUsage3d = Math.Min(usage / 4, 100) * 0.95,
                    systemUsageCpu = Math.Min(decoders * 0.5, 100),
                    processUsageCpu = Math.Min(decoders * 0.4, 100),
                    keyFrameDataSize = frameSize * decoders,
                    keyFrameCount = decoders
                });
                if (usage > 100)
                    break;
            }
            return performance;
        }

        private static Adapter ToAdapter(AdapterEntry entry, GpuAdapterData data, TestParameters parameters)
        {
            return new Adapter
            {
                interfaceId = data.interfaceId,
                name = data.description,
                luidLow = data.luidLow,
                luidHigh = (uint)data.luidHigh,
                vendorId = data.vendorId,
                deviceId = data.deviceId,
                driverName = data.driverName,
                driverDate = data.driverDate,
                driverVersion = data.driverVersion,
                index = (uint)data.enumIndex,
                supported = data.type == GpuAdapterData.AdapterType.HARDWARE ? 1u : 0u,
                canDecode = entry.canDecode ? 1u : 0u,
                canRender = entry.canRender ? 1u : 0u,
                decode = entry.canDecode && parameters.decodeAdapterInterfaceIdArray.Contains(data.interfaceId) ? 1u : 0u,
                render = data.interfaceId == parameters.renderAdapterInterfaceId ? 1u : 0u,
                copyDecodedTexture = entry.canRender ? 0u : 1u,
                canReadDefaultTexture = entry.canRender ? 1u : 0u,
                h265Supported = entry.h265 ? 1u : 0u,
                h265Enabled = entry.h265 ? 1u : 0u,
                h265Factor = entry.h265 ? 1.5f : 0f,
                engine3d = "0",
                engineDecoder = entry.canDecode ? "1" : string.Empty
            };
        }

        private sealed class AdapterEntry
        {
            public string description;
            public string driverVersion;
            public string driverDate;
            public uint vendorId;
            public uint deviceId;
            public uint luidLow;
            public int luidHigh;
            public GpuAdapterData.AdapterType type;
            public bool isDefault;
            public bool canDecode;
            public bool canRender;
            public bool h265;
            public double decodeCapacity;

            public GpuAdapterData ToData(int index)
            {
                return new GpuAdapterData
                {
                    type = type,
                    interfaceId = string.Format(@"\\?\PCI#VEN_{0:X4}&DEV_{1:X4}#{2:X8}{3:X8}", vendorId, deviceId, luidHigh, luidLow),
                    description = description,
                    driverName = description,
                    driverDate = driverDate,
                    driverVersion = driverVersion,
                    vendorId = vendorId,
                    deviceId = deviceId,
                    luidLow = luidLow,
                    luidHigh = luidHigh,
                    enumIndex = index
                };
            }
        }

        private sealed class DisplayEntry
        {
            public string name;
            public bool primary;
        }

        private sealed class AdapterFile
        {
            public List<AdapterEntry> adapters = new List<AdapterEntry>();
            public List<DisplayEntry> displays = new List<DisplayEntry>();

            public static AdapterFile Load()
            {
                var path = Environment.GetEnvironmentVariable("GPU_TEST_ADAPTERS");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Tester).Assembly.CodeBase).LocalPath), "GpuTestAdapters.json");
                return File.Exists(path) ? JsonConvert.DeserializeObject<AdapterFile>(File.ReadAllText(path)) ?? new AdapterFile() : new AdapterFile();
            }
        }
    }
}

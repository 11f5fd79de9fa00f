/*
 * Receives callbacks from a performance test run, records their results in a shared Configuration,
 * and reports log lines, progress and completion through events. OnTestStarted resets the
 * configuration; adapters are added as their tests start and are later found again by LUID to take
 * capability flags, engine mappings, performance data per resolution and the final result. Every
 * read or write of the configuration happens under a lock on it, and events are raised outside
 * those locks. Save writes the configuration through a temporary file and can keep a backup of the
 * previous file.
 */
using System;
using System.Globalization;
using System.IO;
using DecoderPerformance;
using DirectX.Performance;
using Newtonsoft.Json;

namespace Garvanex.Wizards.Wizards.HardwareWizard;

internal class TestHandler : TestEventHandler
{
    /// <summary>
    /// Compared with the adapter result after an int cast in OnAdapterTestCompleted, where each one
    /// adds an explanatory log line.
    /// </summary>
    protected static readonly uint _errorNoInterface = unchecked(0x80004002);

    protected static readonly uint _errorNotSupported = unchecked(0x80070032);

    private readonly Configuration _configuration;

    /// <summary>
    /// When true, a new performance entry keeps all its results instead of one, and the flag is
    /// passed on to Assign.
    /// </summary>
    public bool Trace;

    public TestHandler(Configuration configuration)
    {
        if (configuration == null)
        {
            throw new ArgumentNullException("configuration");
        }

        _configuration = configuration;
    }

    public event EventHandler<AdapterTestCompletedEventArgs> AdapterTestCompleted;

    public event EventHandler<AdapterTestProgressEventArgs> AdapterTestProgress;

    public event EventHandler<LogLineEventArgs> LineLogged;

    public event EventHandler<TestCompletedEventArgs> TestCompleted;

    /// <summary>
    /// Only the serialization runs under the lock. The JSON goes to name.tmp; the current file is
    /// then either moved to name.bak, with any older backup deleted first because File.Move fails
    /// on an existing target, or deleted, and the temporary file is renamed into place. Any
    /// exception is logged through LineLogged and returns false.
    /// </summary>
    public bool Save(string fileName, bool backup)
    {
        try
        {
            string json;

            lock (_configuration)
            {
                json = JsonConvert.SerializeObject(_configuration);
            }

            var tmpFileName = fileName + ".tmp";

            var bakFileName = fileName + ".bak";

            using (var stream = new FileStream(tmpFileName, FileMode.Create, FileAccess.Write))
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(json);
            }

            if (backup && File.Exists(fileName))
            {
                if (File.Exists(bakFileName))
                {
                    File.Delete(bakFileName);
                }

                File.Move(fileName, bakFileName);
            }

            if (!backup && File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            File.Move(tmpFileName, fileName);
        }
        catch (Exception e)
        {
            WriteLogLine(e.ToString());

            return false;
        }

        return true;
    }

    public void OnAdapterInputTestCompleted(Adapter adapter, int inputWidth, int inputHeight, DirectX.Performance.Performance newPerformance)
    {
        // The summary uses the last result FindLastAcceptable accepts; each GPU and CPU figure is
        // printed with two decimals in the current culture, system value first and process value
        // in parentheses.
        var result = newPerformance.FindLastAcceptable(true, true);

        var resultDetails = "";

        if (result != null)
        {
            resultDetails =
                $"\n\tDecoder(s): {result.decoderCount}\n\tGPU usage: {result.systemUsageDecoder:N2}%({result.processUsageDecoder:N2}%), {result.systemUsage3d:N2}%({result.processUsage3d:N2}%)\n\tCPU usage: {result.systemUsageCpu:N2}%({result.processUsageCpu:N2}%)\n\tAvg. size of key-frame: {result.GetAvgKeyFrameDataSize() / 1024}KB";
        }

        var traceMessage = "";

        WriteLogLine(
            $"Performance test for {inputWidth}x{inputHeight} resolution completed{resultDetails}{traceMessage}");

        lock (_configuration)
        {
            var targetAdapter = _configuration.FindAdapter(adapter.luidLow, adapter.luidHigh);

            if (targetAdapter != null)
            {
                // Entries are matched by input type and resolution, and an existing one is updated
                // in place through Assign.
                var performance = targetAdapter.FindPerformance(newPerformance.inputType, inputWidth, inputHeight);

                if (performance != null)
                {
                    performance.Assign(newPerformance, Trace);
                }
                else
                {
                    // Without Trace a new entry keeps one result: the last acceptable one, or
                    // failing that the last valid one; if neither exists its result list stays
                    // empty.
                    if (!Trace)
                    {
                        var validResult = newPerformance.FindLastAcceptable(true, true);
                        if (validResult == null)
                        {
                            result = newPerformance.FindLastValid();
                        }

                        newPerformance.resultArray.Clear();
                        if (result != null)
                        {
                            newPerformance.resultArray.Add(result);
                        }
                    }

                    targetAdapter.performanceArray.Add(newPerformance);
                }
            }
        }
    }

    public void OnAdapterInputTestStarted(Adapter adapter, int inputWidth, int inputHeight)
    {
        WriteLogLine($"Starting performance test for {inputWidth}x{inputHeight} resolution");
    }

    /// <summary>
    /// Only the decode and render capability and the result code are copied onto the stored
    /// adapter; an adapter that was never stored is skipped here but still logged and reported.
    /// </summary>
    public void OnAdapterTestCompleted(Adapter adapter)
    {
        lock (_configuration)
        {
            var targetAdapter = _configuration.FindAdapter(adapter.luidLow, adapter.luidHigh);

            if (targetAdapter != null)
            {
                targetAdapter.canDecode = adapter.canDecode;
                targetAdapter.canRender = adapter.canRender;
                targetAdapter.result = adapter.result;
            }
        }

        // Casting to int makes codes with the top bit set negative, so they are logged as errors:
        // 0x80004002 becomes -2147467262, gets Error severity, and X8 prints it back as 80004002.
        var result = (int)adapter.result;

        var severity = result == 0 ? EventSeverity.Info : result < 0 ? EventSeverity.Error : EventSeverity.Warning;

        WriteLogLine(
            $"Performance test of \"{adapter.name}\" adapter completed ({GetAdapterInfo(adapter)}, result 0x{result:X8})",
            severity);

        if ((int)_errorNoInterface == result)
        {
            WriteLogLine("Hardware decoding is not supported by decoder library", severity);
        }
        else if ((int)_errorNotSupported == result)
        {
            WriteLogLine("Hardware decoding is not supported by OS", severity);
        }

        OnAdapterTestCompleted(new AdapterTestCompletedEventArgs(adapter));
    }

    /// <summary>
    /// The return value of UpdateAdapter is ignored, so progress is logged and reported even for an
    /// adapter that is not stored.
    /// </summary>
    public void OnAdapterTestProgress(Adapter adapter, uint progress)
    {
        UpdateAdapter(adapter);

        WriteLogLine($"{progress}% completed for \"{adapter.name}\" adapter ({GetAdapterInfo(adapter)})", EventSeverity.Info);

        OnAdapterTestProgress(new AdapterTestProgressEventArgs(adapter.interfaceId, (int)progress));
    }

    /// <summary>
    /// The adapter instance itself is stored so that later callbacks find it by LUID; a 0% progress
    /// event follows.
    /// </summary>
    public void OnAdapterTestStarted(Adapter adapter)
    {
        WriteLogLine($"Starting performance test of \"{adapter.name}\" adapter ({GetAdapterInfo(adapter)})");

        lock (_configuration)
        {
            _configuration.adapterArray.Add(adapter);
        }

        OnAdapterTestProgress(new AdapterTestProgressEventArgs(adapter.interfaceId, 0));
    }

    public void OnDisplayDetected(Display display)
    {
        WriteLogLine(
            $"Display detected: \"{display.name}\", {(display.primary == 0 ? "NOT " : "")}primary");

        lock (_configuration)
        {
            _configuration.displayArray.Add(display);
        }
    }

    public void OnTestCompleted(int result)
    {
        var severity = result == 0 ? EventSeverity.Info : result < 0 ? EventSeverity.Error : EventSeverity.Warning;

        WriteLogLine($"Performance test has been completed, result 0x{result:X8}", severity);

        OnTestCompleted(new TestCompletedEventArgs(result));
    }

    /// <summary>
    /// Clearing, the UTC start time in invariant format, and the parameters are all set under one
    /// lock, so no other callback sees a half-reset configuration.
    /// </summary>
    public void OnTestStarted(TestParameters testParameters)
    {
        WriteLogLine("Starting performance test");

        lock (_configuration)
        {
            _configuration.Clear();

            _configuration.time = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
            _configuration.testParameters = testParameters;
        }
    }

    public void OnAdapterEngineMappingDetected(Adapter adapter, int engineType, int result)
    {
        var severity = result == 0 ? EventSeverity.Info : result < 0 ? EventSeverity.Error : EventSeverity.Warning;

        WriteLogLine(
            $"Engine mapping detected on adapter \"{adapter.name}\" ({adapter.luidHigh:X}:{adapter.luidLow:X})",
            severity);

        // Engine type 1 logs the decoder mapping and 0 the 3D mapping; any other type logs an
        // empty mapping.
        if (result == 0)
        {
            var mapping = "";

            if (engineType == 1)
            {
                mapping = adapter.engineDecoder;
            }
            else if (engineType == 0)
            {
                mapping = adapter.engine3d;
            }

            WriteLogLine(
                $"Mapping of \"{(GpuAdapterData.EngineType)engineType}\" engine has been found: [{mapping}]",
                severity);
        }
        else
        {
            WriteLogLine($"Mapping of \"{(GpuAdapterData.EngineType)engineType}\" engine has NOT been found",
                severity);
        }

        // Zero and positive, warning-level, results store both mappings on the stored adapter;
        // negative results store nothing.
        if (0 <= result)
        {
            lock (_configuration)
            {
                var targetAdapter = _configuration.FindAdapter(adapter.luidLow, adapter.luidHigh);

                if (targetAdapter != null)
                {
                    targetAdapter.engine3d = adapter.engine3d;
                    targetAdapter.engineDecoder = adapter.engineDecoder;
                }
            }
        }
    }

    public void OnTraceMessage(string message, int result)
    {
        // Unlike the other callbacks, a zero result here gets Default severity rather than Info.
        var severity = result == 0 ? EventSeverity.Default : result < 0 ? EventSeverity.Error : EventSeverity.Warning;

        WriteLogLine($"*** Trace: \"{message}\", result 0x{result:X8}", severity);
    }

    /// <summary>
    /// Joins the names of the set flags with ", " in a fixed order; an adapter with supported and
    /// canRender set gives "supported, canRender", and one with no flags gives an empty string.
    /// </summary>
    private static string GetAdapterInfo(Adapter adapter)
    {
        var result = "";

        if (adapter.supported != 0)
        {
            result += "supported";
        }

        if (adapter.legacy != 0)
        {
            if (result.Length != 0)
            {
                result += ", ";
            }

            result += "legacy";
        }

        if (adapter.canDecode != 0)
        {
            if (result.Length != 0)
            {
                result += ", ";
            }

            result += "canDecode";
        }

        if (adapter.canRender != 0)
        {
            if (result.Length != 0)
            {
                result += ", ";
            }

            result += "canRender";
        }

        if (adapter.h265Supported != 0)
        {
            if (result.Length != 0)
            {
                result += ", ";
            }

            result += "h265";
        }

        return result;
    }

    private static string GetIndexArrayDump(uint[] indicies)
    {
        return string.Join(",", indicies);
    }

    private void OnAdapterTestCompleted(AdapterTestCompletedEventArgs e)
    {
        AdapterTestCompleted?.Invoke(this, e);
    }

    private void OnAdapterTestProgress(AdapterTestProgressEventArgs e)
    {
        AdapterTestProgress?.Invoke(this, e);
    }

    private void OnTestCompleted(TestCompletedEventArgs e)
    {
        TestCompleted?.Invoke(this, e);
    }

    /// <summary>
    /// Copies the selection, capability, timing and H.265 fields onto the stored adapter matched by
    /// LUID; the result code, engine mappings and performance data are not touched. Returns false
    /// when no stored adapter matches.
    /// </summary>
    private bool UpdateAdapter(Adapter adapter)
    {
        lock (_configuration)
        {
            var targetAdapter = _configuration.FindAdapter(adapter.luidLow, adapter.luidHigh);

            if (targetAdapter == null)
            {
                return false;
            }

            targetAdapter.canRender = adapter.canRender;

            targetAdapter.canDecode = adapter.canDecode;

            targetAdapter.render = adapter.render;

            targetAdapter.decode = adapter.decode;

            targetAdapter.legacy = adapter.legacy;

            targetAdapter.supported = adapter.supported;

            targetAdapter.copyDecodedTexture = adapter.copyDecodedTexture;

            targetAdapter.testTime = adapter.testTime;

            targetAdapter.canReadDefaultTexture = adapter.canReadDefaultTexture;

            targetAdapter.h265Supported = adapter.h265Supported;

            targetAdapter.h265Factor = adapter.h265Factor;

            targetAdapter.h265Enabled = adapter.h265Enabled;
        }

        return true;
    }

    /// <summary>
    /// With no LineLogged subscribers the line is dropped.
    /// </summary>
    private void WriteLogLine(string text, EventSeverity severity = EventSeverity.Default)
    {
        LineLogged?.Invoke(this, new LogLineEventArgs(text, severity));
    }

    public class AdapterTestCompletedEventArgs : EventArgs
    {
        public AdapterTestCompletedEventArgs(Adapter adapter)
        {
            Adapter = adapter;
        }

        public Adapter Adapter { get; private set; }
    }

    public class AdapterTestProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Id holds the adapter's interfaceId, and Progress is the percent-complete value.
        /// </summary>
        public AdapterTestProgressEventArgs(string id, int progress)
        {
            Id = id;
            Progress = progress;
        }

        public string Id { get; private set; }

        public int Progress { get; private set; }
    }

    public class TestCompletedEventArgs : EventArgs
    {
        public TestCompletedEventArgs(int result)
        {
            Result = result;
        }

        public int Result { get; private set; }
    }
}

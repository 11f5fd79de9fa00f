/*
 * Holds the hardware wizard's GPU configuration in memory, reads and writes it as JSON, and runs
 * the blocking performance test. The detected hardware adapters that are not remote are queried
 * once, when an instance is constructed, and serve as the reference for names, for adding the
 * chosen rendering GPU and for ordering. RenderingInterfaceId decides the render flag:
 * NormalizeConfig rewrites every adapter's render value from it, and Load, Merge and Save all call
 * NormalizeConfig. A JSON snapshot taken by Load lets GetIsChanged detect later edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DecoderPerformance;
using DirectX.Performance;
using Newtonsoft.Json;

namespace Garvanex.Wizards.Wizards.HardwareWizard;

public class ConfigurationManager
{
    /// <summary>
    /// Serialized configuration as it stood at the end of Load; it is null after Initialize or a
    /// failed Load, which makes GetIsChanged report true.
    /// </summary>
    private string _json;

    public readonly GpuAdapterData[] AdapterData = GetGpuAdapters();

    private Configuration _configuration = new();

    public string RenderingInterfaceId { get; set; }

    public Configuration Configuration => _configuration;

    public Adapter GetAdapter(string interfaceId)
    {
        return ConfigurationHelpers.GetAdapter(_configuration, interfaceId);
    }

    public Adapter GetAdapter(GpuAdapterData gpuAdapterData)
    {
        return ConfigurationHelpers.GetAdapter(_configuration, gpuAdapterData.interfaceId);
    }

    public bool GetDecode(string interfaceId)
    {
        var adapter = ConfigurationHelpers.GetAdapter(_configuration, interfaceId);

        return adapter != null && adapter.decode == 1;
    }

    public string GetDefaultAdapterInterfaceId()
    {
        using var tester = new Tester();

        return tester.GetDefaultAdapterInterfaceId();
    }

    public string GetGpuName(string interfaceId)
    {
        var gpu = AdapterData.FirstOrDefault(x => x.interfaceId == interfaceId);

        return gpu?.driverName;
    }

    public string[] GetHardwareInterfaceIds()
    {
        return AdapterData.Where(x => x.type == GpuAdapterData.AdapterType.HARDWARE).Select(adapter => adapter.interfaceId).ToArray();
    }

    /// <summary>
    /// A fresh serialization is compared as a string with the Load snapshot, so any field change,
    /// including a new adapter order, counts as a change.
    /// </summary>
    public bool GetIsChanged()
    {
        var json = JsonConvert.SerializeObject(_configuration);
            
        return _json != json;
    }

    public static TestParameters GetParameters(IEnumerable<string> decodeAdapterInterfaceIds, string renderAdapterInterfaceId)
    {
        return new TestParameters
        {
            frameDelay = 40, duration = 1, coolDown = 4, keyFrameOnly = 1, trace = 1,
            decodeAdapterInterfaceIdArray = decodeAdapterInterfaceIds.ToList(),
            renderAdapterInterfaceId = renderAdapterInterfaceId
        };
    }

    public void Initialize()
    {
        _json = null;

        _configuration = new Configuration();
    }

    /// <summary>
    /// RenderingInterfaceId is read from the loaded render flags before NormalizeConfig runs,
    /// because NormalizeConfig overwrites those flags from it. Any exception while reading or
    /// processing leaves an empty configuration and returns false.
    /// </summary>
    public bool Load(string filename)
    {
        try
        {
            var json = File.ReadAllText(filename);

            _configuration = Deserialize(json);

            RenderingInterfaceId = GetRenderingDeviceInterfaceId();

            NormalizeConfig();

            _json = JsonConvert.SerializeObject(_configuration);

            return true;
        }
        catch
        {
            _json = null;

            _configuration = new Configuration();

            return false;
        }
    }

    /// <summary>
    /// Incoming adapters are added or updated one at a time, so stored adapters it does not mention
    /// are kept; displays, test parameters, time and version are replaced as a whole. The incoming
    /// adapterArray must not be null.
    /// </summary>
    public void Merge(Configuration configuration)
    {
        foreach (var adapter in configuration.adapterArray)
        {
            ConfigurationHelpers.AddOrUpdateAdapter(_configuration, adapter);
        }

        _configuration.displayArray = configuration.displayArray;
        _configuration.testParameters = configuration.testParameters;
        _configuration.time = configuration.time;
        _configuration.version = configuration.version;

        NormalizeConfig();
    }

    public void Save(string filename)
    {
        NormalizeConfig();

        var json = JsonConvert.SerializeObject(_configuration);

        File.WriteAllText(filename, json);
    }

    /// <summary>
    /// Returns whether the adapter ends in the requested state. Enabling works only when its status
    /// is Passed; otherwise decode is forced to 0 and false is returned. Disabling always succeeds,
    /// and an unknown interface id changes nothing and returns false.
    /// </summary>
    public bool SetDecode(string interfaceId, bool value)
    {
        var adapter = ConfigurationHelpers.GetAdapter(_configuration, interfaceId);

        if (adapter == null)
        {
            return false;
        }

        if (value)
        {
            if (ConfigurationHelpers.GetStatus(adapter) == GpuStatus.Passed)
            {
                adapter.decode = 1;

                return true;
            }

            adapter.decode = 0;

            return false;
        }

        adapter.decode = 0;

        return true;
    }

    /// <summary>
    /// Same rules as SetDecode, applied to h265Enabled.
    /// </summary>
    public bool SetH265Enabled(string interfaceId, bool value)
    {
        var adapter = ConfigurationHelpers.GetAdapter(_configuration, interfaceId);

        if (adapter == null)
        {
            return false;
        }

        if (value)
        {
            if (ConfigurationHelpers.GetStatus(adapter) == GpuStatus.Passed)
            {
                adapter.h265Enabled = 1;

                return true;
            }

            adapter.h265Enabled = 0;

            return false;
        }

        adapter.h265Enabled = 0;

        return true;
    }

    public void NormalizeConfig()
    {
        if (_configuration.displayArray == null)
        {
            _configuration.displayArray = new List<Display>();
        }

        if (_configuration.adapterArray == null)
        {
            _configuration.adapterArray = new List<Adapter>();
        }

        // Only the adapters whose interfaceId equals RenderingInterfaceId get render 1; every
        // other adapter is cleared.
        foreach (var adapter in _configuration.adapterArray)
        {
            adapter.render = adapter.interfaceId == RenderingInterfaceId ? 1u : 0u;
        }

        var render = _configuration.adapterArray.FirstOrDefault(x => x.render == 1);

        // When no stored adapter matched, a rendering GPU from AdapterData that is not the default
        // adapter is added with render and supported set. Because of short-circuiting, the Tester
        // behind GetDefaultAdapterInterfaceId is created only when the first two conditions hold.
        if (render == null && RenderingInterfaceId != null && RenderingInterfaceId != GetDefaultAdapterInterfaceId())
        {
            var gpu = AdapterData.FirstOrDefault(adapter => adapter.interfaceId == RenderingInterfaceId);

            var adapter = gpu == null ? null : ConfigurationHelpers.ToAdapter(gpu);

            if (adapter != null)
            {
                adapter.render = 1;

                adapter.supported = 1;

                ConfigurationHelpers.AddOrUpdateAdapter(_configuration, adapter);
            }
        }

        // Adapters present both in the configuration and in AdapterData are passed to Reorder with
        // their position in AdapterData order. For AdapterData [A, B, C] and stored adapters C and
        // A, A is given index 0 and C index 1.
        var adapters = AdapterData.Select(gpuAdapterData => ConfigurationHelpers.GetAdapter(_configuration, gpuAdapterData.interfaceId)).Where(adapter => adapter != null).ToList();

        for (var i = 0; i < adapters.Count; i++)
        {
            ConfigurationHelpers.Reorder(_configuration, adapters[i].interfaceId, i);
        }
    }

    /// <summary>
    /// Blocks the caller until the handler raises TestCompleted or the token is cancelled, then
    /// stops the tester. All exceptions, cancellation included, are swallowed, so results must be
    /// read from the handler's configuration.
    /// </summary>
    internal static void Test(TestParameters parameters, TestHandler configurationBuilder, CancellationToken cancellationToken)
    {
        try
        {
            using var waitHandle = new ManualResetEvent(false);

            TestInternal(waitHandle);
        }
        catch (OperationCanceledException)
        {
            // operation has been canceled
        }
        catch (Exception)
        {
            // operation internal error
        }

        void TestInternal(ManualResetEvent waitHandle)
        {
            using var tester = new Tester();

            // Cancellation and completion both just set the manual-reset event, so a signal that
            // arrives before WaitOne still releases it, and an already cancelled token sets it at
            // once. The registration is disposed before the event, so no callback can reach a
            // disposed handle.
            using var registration = cancellationToken.Register(() => waitHandle.Set());

            void OnTestCompleted(object s, TestHandler.TestCompletedEventArgs e) => waitHandle.Set();

            // Subscribing before Start keeps an early completion from being missed; the finally
            // removes the handler so the builder holds no reference to this run.
            configurationBuilder.TestCompleted += OnTestCompleted;

            try
            {
                tester.Start(configurationBuilder, parameters);

                waitHandle.WaitOne();

                tester.Stop();
            }
            finally
            {
                configurationBuilder.TestCompleted -= OnTestCompleted;
            }
        }
    }

    private Configuration Deserialize(string json)
    {
        try
        {
            return JsonConvert.DeserializeObject<Configuration>(json);
        }
        catch
        {
            return null;
        }
    }

    private static GpuAdapterData[] GetGpuAdapters()
    {
        using var tester = new Tester();

        return tester.GetStatisticsData(1000).adapterDataArray.Where(x => x.type == GpuAdapterData.AdapterType.HARDWARE && !x.IsRemote()).ToArray();
    }

    private string GetRenderingDeviceInterfaceId()
    {
        // Takes the first adapter that is both able to render and selected for rendering, or null
        // if there is none.
        var adapter = _configuration.adapterArray.FirstOrDefault(x => x.canRender == 1 && x.render == 1);

        return adapter?.interfaceId;
    }
}

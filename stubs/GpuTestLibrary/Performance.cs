// Stand-in for DirectX.Performance of the product's native GPU test library: the configuration data the decode
// and render test produces (adapters, their per-input performance and results, displays, test parameters).
using System.Collections.Generic;
using System.Linq;

namespace DirectX.Performance
{
    public class TestParameters
    {
        public uint frameDelay;
        public uint duration;
        public uint coolDown;
        public uint keyFrameOnly;
        public uint trace;
        public List<string> decodeAdapterInterfaceIdArray = new List<string>();
        public string renderAdapterInterfaceId;
    }

    /// <summary>One measurement: how many decoders ran at once and the load they caused.</summary>
    public class Result
    {
        public uint result;
        public uint decoderCount;
        public double systemUsageDecoder;
        public double processUsageDecoder;
        public double systemUsage3d;
        public double processUsage3d;
        public double systemUsageCpu;
        public double processUsageCpu;
        public ulong keyFrameDataSize;
        public uint keyFrameCount;

        public ulong GetAvgKeyFrameDataSize()
        {
            return keyFrameCount == 0 ? 0 : keyFrameDataSize / keyFrameCount;
        }
    }

    /// <summary>The measurements for one input (codec and resolution), one per decoder count tried.</summary>
    public class Performance
    {
        /// <summary>The decoder or 3D load above which a result is not acceptable, in percent.</summary>
        public const double AcceptableUsage = 80;

        public uint inputType;
        public int inputWidth;
        public int inputHeight;
        public List<Result> resultArray = new List<Result>();

        /// <summary>The last valid result whose decoder (and, when asked, 3D) load stays acceptable.</summary>
        public Result FindLastAcceptable(bool checkDecoderUsage, bool check3dUsage)
        {
            return resultArray.LastOrDefault(x => x != null && (int)x.result >= 0
                && (!checkDecoderUsage || x.systemUsageDecoder <= AcceptableUsage)
                && (!check3dUsage || x.systemUsage3d <= AcceptableUsage));
        }

        public Result FindLastValid()
        {
            return resultArray.LastOrDefault(x => x != null && (int)x.result >= 0);
        }

        /// <summary>Takes the other measurement's results; with trace they are added to the ones kept.</summary>
        public void Assign(Performance other, bool trace)
        {
            inputType = other.inputType;
            inputWidth = other.inputWidth;
            inputHeight = other.inputHeight;
            if (!trace)
                resultArray.Clear();
            resultArray.AddRange(other.resultArray);
        }
    }

    public class Adapter
    {
        public string interfaceId;
        public string name;
        public uint luidLow;
        public uint luidHigh;
        public uint vendorId;
        public uint deviceId;
        public string driverName;
        public string driverDate;
        public string driverVersion;
        public uint index;
        public uint supported;
        public uint legacy;
        public uint canDecode;
        public uint canRender;
        public uint decode;
        public uint render;
        public uint copyDecodedTexture;
        public uint canReadDefaultTexture;
        public uint h265Supported;
        public uint h265Enabled;
        public float h265Factor;
        public uint testTime;
        public uint result;
        public string engine3d;
        public string engineDecoder;
        public List<Performance> performanceArray = new List<Performance>();

        public Performance FindPerformance(uint inputType, int inputWidth, int inputHeight)
        {
            return performanceArray.FirstOrDefault(x => x.inputType == inputType && x.inputWidth == inputWidth && x.inputHeight == inputHeight);
        }
    }

    public class Display
    {
        public string name;
        public uint primary;
    }

    public class Configuration
    {
        public int version = 1;
        public string time;
        public TestParameters testParameters;
        public List<Adapter> adapterArray = new List<Adapter>();
        public List<Display> displayArray = new List<Display>();

        public void Clear()
        {
            adapterArray.Clear();
            displayArray.Clear();
            testParameters = null;
            time = null;
        }

        public Adapter FindAdapter(uint luidLow, uint luidHigh)
        {
            return adapterArray.FirstOrDefault(x => x.luidLow == luidLow && x.luidHigh == luidHigh);
        }
    }
    public class GpuAdapterData
    {
        public enum AdapterType
        {
            HARDWARE,
            SOFTWARE,
            REMOTE
        }

        public enum EngineType
        {
            Engine3D = 0,
            VideoDecode = 1
        }

        public AdapterType type;
        public string interfaceId;
        public string description;
        public string driverName;
        public string driverDate;
        public string driverVersion;
        public uint vendorId;
        public uint deviceId;
        public uint luidLow;
        public int luidHigh;
        public int enumIndex;

        public bool IsRemote()
        {
            return type == AdapterType.REMOTE;
        }
    }

    public class StatisticsData
    {
        public GpuAdapterData[] adapterDataArray = new GpuAdapterData[0];
    }
}

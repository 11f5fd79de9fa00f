using System.Collections.Generic;
using CYNOTECManagedDevices;
using Newtonsoft.Json.Linq;
using OnvifPluginHelpers;
using ZaldeVik.Data;

namespace ZaldeVik
{
    public partial class MeltalixVcaEventMonitor
    {
        /// <summary>
        /// Dispatches one web socket message by its tag: "Event" carries behaviour alarms (one event
        /// or a list), "MetaData" the tracked objects (processed only when the registry switch
        /// "Process Metadata" is on), and an untagged heartbeat is accepted as is. True when the
        /// message was handled.
        /// </summary>
        protected bool ProcessMessageData(WebSocketMessageData messageData, IOnvifPluginCallBack callback)
        {
            if (messageData == null)
                return false;

            if (messageData.IsEvent())
            {
                List<EventData> eventDataList = null;
                if (messageData.Data is JArray array)
                    eventDataList = array.ToObject<List<EventData>>();
                else if (messageData.Data is JObject item)
                    eventDataList = new List<EventData> { item.ToObject<EventData>() };
                return ProcessEventList(eventDataList, callback);
            }

            if (messageData.IsMetaData())
            {
                if (ProcessMetadata <= 0)
                    return true;
                var metaData = (messageData.Data as JObject)?.ToObject<MetaData>();
                return ProcessMetaData(metaData, callback);
            }

            if (messageData.IsHeartBeat())
            {
                if (0 < Trace) callback?.Trace(null, "Heartbeat received");
                return true;
            }

            return false;
        }
    }
}

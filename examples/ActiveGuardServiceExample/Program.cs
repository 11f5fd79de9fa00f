// Example host for 028_ActiveGuardService, doing the server's part: it implements
// IActiveGuardServiceHandler (printing what the service reports), creates the service through
// ServiceFactory with a configuration pointing at the Active Guard stand-in (stubs/ActiveGuardServer)
// on 127.0.0.1, hands it alarm XML, sends a log and a description request, then terminates it.
// Pass a wrong password as the first argument to see the disconnected status.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ActiveGuard.Serialization;
using ActiveGuard.Service;
using ActiveGuardServer;
using Managed.Common.Serialization;
using Newtonsoft.Json;

// The local server checks these credentials and is disposed when the program ends, after
// Terminate.
using var server = new ActiveGuardServerStandIn("admin", "secret");
// Camera ids and titles that the service reads on its poll; the ids match the keys of Channels
// below.
server.Cameras.Add(("cam-1", "Gate"));
server.Cameras.Add(("cam-2", "Yard"));
// Watchlists are keyed by section; the ids inside ("lpr7", "face1") are the ones the alarms and
// events refer to.
server.Watchlists["section_lpr"] = new() { ("lpr7", "Staff cars") };
server.Watchlists["section_face"] = new() { ("face1", "Ann Smith") };
// Started before the service exists, so the port is known when the configuration is built.
server.Start();
Console.WriteLine($"Active Guard stand-in on 127.0.0.1:{server.Port}");

// The service configuration travels as JSON text inside config.Json rather than as an object.
var serviceConfiguration = new ServiceConfiguration
{
    Connection = new Connection { Host = "127.0.0.1", Port = server.Port, Username = "admin", Password = args.Length > 0 ? args[0] : "secret" },
    Events = new[]
    {
        new Event { Id = "plate-event", AlarmType = AlarmType.AdvancedLpr, Watchlists = new[] { new Watchlist { Id = "lpr7" } } },
        new Event { Id = "face-event", AlarmType = AlarmType.Face },
    },
};
// Channels maps camera ids to channel numbers; only 101 is listed as a target.
var config = new ActiveGuardServiceConfig
{
    Id = 1, Name = "Active Guard",
    Json = JsonConvert.SerializeObject(serviceConfiguration),
    Channels = new Dictionary<string, int> { ["cam-1"] = 101, ["cam-2"] = 102 },
    Targets = new List<int> { 101 },
};

var handler = new PrintingHandler();
var service = ServiceFactory.CreateActiveGuardService(config, handler);
service.UpdateConfiguration(config);
Thread.Sleep(1500); // the first camera and watchlist poll

// EventTime is local time with no zone offset.
string Alarm(string camera, string alertName, string plate, string list) =>
    $"<Alarm><EventTime>{DateTime.Now:yyyy-MM-ddTHH:mm:ss}</EventTime><CameraID>{camera}</CameraID><AlertName>{alertName}</AlertName>" +
    $"<Image1Data>/9j/4AAQ</Image1Data><Other1>{plate}</Other1><Other2>{list}</Other2></Alarm>";
// "cam-1" maps to channel 101, and its list value "lpr7_1_1" begins with the watchlist id used by
// plate-event.
service.OnExternalDataReceived("application/xml", Alarm("cam-1", "Registered license plate detection", "B-AG 123", "lpr7_1_1"));
// "cam-9" has no entry in Channels, unlike cam-1, and its plate is empty.
service.OnExternalDataReceived("application/xml", Alarm("cam-9", "Registered face detection", "", "face1"));
Thread.Sleep(500);

foreach (Request request in new Request[] { new LogRequest(), new ServiceDescriptionRequest() })
{
    var response = service.ExecuteRequest(JsonConvert.SerializeObject(request));
    // A reply may be compressed; its IsCompressed flag says whether to decompress Data before
    // parsing.
    string json = response.IsCompressed ? Helpers.Decompress(response.Data) : response.Data;
    // Parsing and re-serializing with Newtonsoft's default formatting puts the JSON on one line.
    json = JsonConvert.SerializeObject(JsonConvert.DeserializeObject(json));
    // At most 600 characters are printed, and Math.Min keeps Substring from throwing on shorter
    // replies.
    Console.WriteLine($"{request.GetType().Name} -> {json.Substring(0, Math.Min(600, json.Length))}");
}

service.Terminate();
// Requests counts everything the local server answered, including the polls.
Console.WriteLine($"Terminated; the stand-in answered {server.Requests.Count} requests");

class PrintingHandler : IActiveGuardServiceHandler
{
    public void OnEvent(ServiceEvent e) =>
        Console.WriteLine($"Event on channel {e.ChannelId} at {e.Time:u}: [{string.Join(", ", e.Events)}] {e.EventData.Replace("\n", " | ")}");
    public void OnError(ServiceError error) => Console.WriteLine($"Error {error.ErrorCode}: {error.ErrorText}");
    public void OnStatus(List<ServiceError> status) =>
        Console.WriteLine("Status: " + string.Join("; ", status.Select(s => $"{s.ErrorCode} {s.ErrorText}")));
    public void OnConnected() => Console.WriteLine("Connected");
    public void OnDisconnected(ServiceError error) => Console.WriteLine($"Disconnected: {error.ErrorText}");
    public void UpdateServiceTargetList(int[] added, int[] removed) =>
        Console.WriteLine($"Targets added [{string.Join(", ", added)}], removed [{string.Join(", ", removed)}]");
}

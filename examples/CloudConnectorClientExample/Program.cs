// Example for 004_CloudConnectorClient against the CloudConnector stand-in (stubs/CloudConnectorService)
// on 127.0.0.1: lists the servers a client token reaches, reads one server's state, then lets a
// ServerWatcher that knows the server's old address notice that the server has moved.
using System;
using System.Threading;
using CloudConnectorClient;
using CloudConnectorServiceStandIn;

using var service = new CloudConnectorService();
service.Start();
service.SetServer(new ServerData { ServerId = "srv-1", ServerName = "Main server", ServerIpAddress = "127.0.0.1", ServerCYNOTECPort = 8000, ServerHTTPPort = 8080, Status = StatusType.Ok });
var token = service.IssueClientToken("example client", "srv-1");

var client = new Client();
client.SetClientToken(token);
foreach (var server in client.GetServersListAsync(CancellationToken.None).Result)
    Console.WriteLine($"available: {server.ServerId} \"{server.ServerName}\" {server.ServerIpAddress}:{server.ServerCYNOTECPort} {server.Status}");
var info = client.GetServerInfoAsync("srv-1", CancellationToken.None).Result;
Console.WriteLine($"server_info: {info.ServerId} {info.ServerIpAddress}:{info.ServerCYNOTECPort} status {info.Status} {info.StatusMessage}");

// The server's router lost its port mapping and the server now reports another port.
service.SetServer(new ServerData { ServerId = "srv-1", ServerName = "Main server", ServerIpAddress = "127.0.0.1", ServerCYNOTECPort = 8001, Status = StatusType.FailedToMapHttpPort, StatusMessage = "UPnP refused port 8080" });

using var changed = new ManualResetEventSlim();
using var watcher = new ServerWatcher(token, "srv-1", client.ClientTokenName, info.ServerIpAddress, info.ServerCYNOTECPort);
watcher.ServerAddressChangedEvent += (sender, e) =>
{
    Console.WriteLine($"watcher: server address changed to {e.ServerHost}:{e.ServerPort}");
    changed.Set();
};
watcher.Start();
Console.WriteLine(changed.Wait(TimeSpan.FromSeconds(10)) ? "watcher noticed the change" : "watcher noticed nothing");
info = client.GetServerInfoAsync("srv-1", CancellationToken.None).Result;
Console.WriteLine($"server_info: {info.ServerIpAddress}:{info.ServerCYNOTECPort} status {info.Status} {info.StatusMessage}");

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Common.Client;

// Usage: dotnet run --project example -- <session link> [file...]
// Parses the session link, prints the session password, then uploads the files to a loopback
// listener that this example opens itself.
if (!ConnectionInfo.FromArgs(args.Take(1).ToArray(), out ConnectionInfo info))
{
    Console.WriteLine("The session link was refused.");
}
else
{
    Console.WriteLine($"Role: {info.Role}, relay host: {info.RelayHostname}, port: {info.Port}, room: {info.RoomId}");
}
Console.WriteLine($"Session password: {PasswordSetting.MyPassword}");

var files = args.Skip(1).ToList();
if (files.Count == 0)
{
    return;
}

var listener = new TcpListener(IPAddress.Loopback, 0);
listener.Start();
Task<long> received = Task.Run(async () =>
{
    using TcpClient peer = await listener.AcceptTcpClientAsync();
    var sink = new MemoryStream();
    await peer.GetStream().CopyToAsync(sink);
    return sink.Length;
});

using (var client = new TcpClient())
{
    client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
    var handler = new SocketMessageHandler(client.GetStream());
    handler.MessageSource.SourceMessageWritten += (message, isError) => Console.WriteLine($"{message.Title}: {message.Text}");
    var upload = new UploadInfo(handler, files, error => Console.WriteLine($"Error: {error}"));
    upload.ShowUploadProgress = percent => Console.WriteLine($"Progress: {percent}%");
    upload.BeginUploadFiles();
    do
    {
        await Task.Delay(50);
    } while (upload.IsBusy);
}
Console.WriteLine($"The listener received {await received} bytes.");
listener.Stop();

using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Xunit;

namespace SytaRio.Core.Tests;

/// <summary>
/// Starts the server stand-in (stubs/Server) on a free loopback port for the tests that need it;
/// their start points the app's API and web settings at its Url.
/// </summary>
public sealed class ApiServer : IDisposable
{
    private readonly Process _process;
    private readonly List<string> _output = new();

    public ApiServer() : this(null)
    {
    }

    private ApiServer(Action<JsonNode> changeData)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = output;
        while (!File.Exists(Path.Combine(root.FullName, "SytaRio.sln")))
        {
            root = root.Parent;
        }

        var server = Path.Combine(root.FullName, "stubs", "Server", "bin", output.Parent!.Name, output.Name, "SytaRio.Server.dll");
        var data = "";
        if (changeData != null)
        {
            var json = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(server)!, "transit.json")))!;
            changeData(json);
            var file = Path.GetTempFileName();
            File.WriteAllText(file, json.ToJsonString());
            data = $" --data \"{file}\"";
        }
        _process = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" --port {Port}{data}") { UseShellExecute = false, RedirectStandardOutput = true })!;
        _process.OutputDataReceived += (_, e) =>
        {
            lock (_output)
                _output.Add(e.Data);
        };
        _process.BeginOutputReadLine();

        Url = $"http://127.0.0.1:{Port}/";
        using var client = new HttpClient();
        var until = DateTime.UtcNow.AddSeconds(60);
        while (true)
        {
            try
            {
                client.GetAsync(Url + "Service.svc/ZipCars").GetAwaiter().GetResult();
                break;
            }
            catch (HttpRequestException) when (DateTime.UtcNow < until)
            {
                Thread.Sleep(200);
            }
        }
    }

    /// <summary>A server whose data is the stand-in's data file changed as given.</summary>
    public static ApiServer WithData(Action<JsonNode> change) => new(change);

    public int Port { get; }

    /// <summary>What the server wrote: a line for each request it received ("GET /Service.svc/...").</summary>
    public IReadOnlyList<string> Output
    {
        get
        {
            lock (_output)
                return _output.ToList();
        }
    }

    public string Url { get; }

    public void Dispose()
    {
        _process.Kill(true);
        _process.Dispose();
    }
}

[CollectionDefinition("Mvx")]
public class MvxCollection : ICollectionFixture<ApiServer>
{
}

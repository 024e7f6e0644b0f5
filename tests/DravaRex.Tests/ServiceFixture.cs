/*
 * Runs each test class against a real service process. The fixture builds a command line, starts
 * dotnet on the service DLL that sits beside the test assembly, waits until the service answers,
 * and offers the HTTP helpers that tests and derived fixtures call. Derived fixtures pass an
 * AppName and extra settings to the protected constructor, and "{port}" in a setting becomes the
 * chosen port. Output goes to a log in the fixture's data folder, and Dispose ends the process.
 * Test parallelization is off, so test classes, each with its own service, never run at the same
 * time.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DravaRex.Tests;

/// <summary>
/// Starts the built service with its start command (from the DravaRex folder) for one
/// AppName, on a free loopback port and a fresh database folder, and stops it at the end.
/// A setting "env:NAME=value" is set in the service's environment instead.
/// </summary>
public class ServiceFixture : IDisposable
{
    public static readonly string ProjectDir = FindProjectDir();
    public readonly HttpClient Client;
    /// <summary>
    /// A new temporary folder for each fixture, passed as the database path and also holding the
    /// service log.
    /// </summary>
    public readonly string DataDir = Directory.CreateTempSubdirectory("dravarex").FullName;
    private readonly Process process;

    public ServiceFixture() : this("GingerExAuditor") { }

    protected ServiceFixture(string appName, params string[] settings)
    {
        int port = FreePort();
        string dll = Path.Combine(Path.GetDirectoryName(typeof(ServiceFixture).Assembly.Location)!, "DravaRex.dll");
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = ProjectDir, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in new[] { dll, "--console", "--urls", $"http://127.0.0.1:{port}", $"--CommonProps:AppName={appName}",
                     $"--CommonProps:NodeConfig:DatabasePath={DataDir}" }.Concat(settings.Select(s => s.Replace("{port}", port.ToString()))))
        {
            if (arg.StartsWith("env:"))
            {
                // The name is the text between the prefix and the first '=', and the value is
                // everything after it: "env:A=b=c" sets A to "b=c".
                start.Environment[arg[4..arg.IndexOf('=')]] = arg[(arg.IndexOf('=') + 1)..];
            }
            else
            {
                start.ArgumentList.Add(arg);
            }
        }
        process = Process.Start(start)!;
        // Synchronized because output lines and error lines arrive on separate event threads and
        // share one writer.
        var log = TextWriter.Synchronized(File.CreateText(Path.Combine(DataDir, "service.log")));
        process.OutputDataReceived += (_, e) => log.WriteLine(e.Data);
        process.ErrorDataReceived += (_, e) => log.WriteLine(e.Data);
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}"), Timeout = TimeSpan.FromSeconds(100) };
        // Polls /Grid up to 200 times, 200 ms apart, which is about 40 seconds. The blocking
        // .Result is needed because a constructor cannot await. Any HTTP answer, even an error
        // status, counts as started. A connection failure is retried only while the process is
        // alive; otherwise the exception escapes at once.
        for (int i = 0; i < 200; i++)
        {
            try
            {
                Client.GetAsync("/Grid").Result.Dispose();
                return;
            }
            catch (AggregateException) when (!process.HasExited)
            {
                Thread.Sleep(200);
            }
        }
        throw new InvalidOperationException("service did not start");
    }

    public async Task<HttpResponseMessage> Send(HttpMethod method, string url, object body = null, string token = null)
    {
        var request = new HttpRequestMessage(method, url);
        if (body != null)
        {
            // A string body is sent as it is, so a test can send JSON it already holds. Any other
            // object is serialized with JObject.FromObject, so it must map to a JSON object.
            request.Content = new StringContent(body as string ?? JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
        }
        if (token != null)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }
        return await Client.SendAsync(request);
    }

    public async Task<string> Text(HttpMethod method, string url, object body = null, string token = null)
    {
        var response = await Send(method, url, body, token);
        // Returns the body whatever the status code, so tests can assert on error text.
        return await response.Content.ReadAsStringAsync();
    }

    public async Task<string> KeyToken()
    {
        // Exchanges the configured auth key for the bearer token that the scheduler calls use.
        return (string)JObject.Parse(await Text(HttpMethod.Post, "/Auth/GetToken", new { authKey = "change-this-key" }))["token"];
    }

    public void Dispose()
    {
        // Killing the whole tree also ends any child processes the service started.
        process.Kill(true);
        process.WaitForExit();
    }

    public static int FreePort()
    {
        // Port 0 makes the system pick a free loopback port; the listener is stopped again so that
        // the service can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Walks up from the test output folder until a directory holds a DravaRex folder, which
    /// becomes the service's working directory.
    /// </summary>
    private static string FindProjectDir()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "DravaRex")))
        {
            dir = dir.Parent!;
        }
        return Path.Combine(dir.FullName, "DravaRex");
    }
}

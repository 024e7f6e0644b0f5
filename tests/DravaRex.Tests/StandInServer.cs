/*
 * Starts a Node server from stubs/server/index.js on a free loopback port the first time Url is
 * read, and builds command-line settings that point the service's sign-in, Graph, licence and W365
 * hosts at that address. Tokens drives the device-code flow in a fixed order: it posts for a
 * device code, signs the user in through the server's devicelogin page with the code's user_code,
 * then redeems the device_code at the token endpoint. All requests, including the start-up
 * polling, share one HttpClient.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

/// <summary>
/// The stand-in server of stubs/server (sign-in, Graph, licence and W365 hosts), started once on a
/// free loopback port for the whole test run, and the settings that point the service at it.
/// </summary>
public static class StandInServer
{
    /// <summary>
    /// Lazy runs Start at most once, even when tests read Url from several threads. If Start
    /// throws, the same exception is rethrown on every later read.
    /// </summary>
    private static readonly Lazy<string> url = new(Start);
    public static string Url => url.Value;
    private static readonly HttpClient client = new();

    /// <summary>
    /// Entries in more are appended after the fixed settings.
    /// </summary>
    public static string[] Settings(params string[] more) => new[]
    {
        $"--JalviMexAutomate:AdalConfig:Authority={Url}/common", $"--JalviMexAutomate:AdalConfigForOfficeApp:Authority={Url}/common",
        $"--JalviMexAutomate:GraphHost={Url}", $"--JalviMexAutomate:LicenseInfo:JalvimexLicenseHost={Url}/licence/jalvimex",
        $"--JalviMexAutomate:LicenseInfo:VelsatoLicenseHost={Url}/licence/velsato", $"--Matrix:W365Host={Url}/w365",
        $"--Matrix:W365Authentication:Authority={Url}/common/v2.0", "--Matrix:W365Authentication:RequireHttpsMetadata=false",
        $"--Matrix:W365Authentication:MetadataAddress={Url}/common/v2.0/.well-known/openid-configuration"
    }.Concat(more).ToArray();

    /// <summary>
    /// The user signs in with the code of a device-code answer.
    /// </summary>
    public static async Task SignIn(JToken deviceCode, string upn)
    {
        var answer = await client.GetAsync($"{Url}/devicelogin?user_code={deviceCode["user_code"]}&upn={upn}");
        answer.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// An access token of the user for the client's own API (or the scope's), through the v2 device-code flow.
    /// </summary>
    public static async Task<string> UserToken(string clientId, string upn, string scope = null) => (string)(await Tokens(clientId, upn, scope))["access_token"];

    public static async Task<JObject> Tokens(string clientId, string upn, string scope = null)
    {
        // With no scope given, the scope is derived from the client id: client "abc" asks for
        // "abc/access_as_user".
        var code = JObject.Parse(await Post("/common/oauth2/v2.0/devicecode", ("client_id", clientId), ("scope", scope ?? clientId + "/access_as_user")));
        // The token request comes only after the user has signed in with this code's user_code.
        await SignIn(code, upn);
        return JObject.Parse(await Post("/common/oauth2/v2.0/token", ("client_id", clientId),
            ("grant_type", "urn:ietf:params:oauth:grant-type:device_code"), ("device_code", (string)code["device_code"])));
    }

    private static async Task<string> Post(string path, params (string, string)[] form)
    {
        // The name/value tuples become an application/x-www-form-urlencoded body.
        var answer = await client.PostAsync(Url + path, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));
        // A non-success status throws HttpRequestException instead of returning the body.
        return await answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
    }

    private static string Start()
    {
        // Port 0 makes the OS pick a free port. The listener is stopped at once so node can bind
        // that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var start = new ProcessStartInfo("node") { RedirectStandardOutput = true, RedirectStandardError = true };
        // The script path is resolved from the test project directory, one level up into
        // stubs/server.
        start.ArgumentList.Add(Path.Combine(ServiceFixture.ProjectDir, "..", "stubs", "server", "index.js"));
        start.ArgumentList.Add(port.ToString());
        var process = Process.Start(start)!;
        // Kills node when the test process exits, so no server outlives the run.
        AppDomain.CurrentDomain.ProcessExit += (_, _) => process.Kill();
        string address = $"http://127.0.0.1:{port}";
        for (int i = 0; i < 100; i++)
        {
            try
            {
                // Any HTTP answer counts as started, even an error status; only a failed
                // connection, which .Result wraps in AggregateException, leads to a retry.
                client.GetAsync(address + "/discovery/v2.0/keys").Result.Dispose();
                return address;
            }
            catch (AggregateException) when (!process.HasExited)
            {
                // Reached only while node is still running. If node has exited, the catch filter
                // is false and the connection error propagates at once instead of being retried.
                Thread.Sleep(100);
            }
        }
        // Reached after 100 attempts about 100 ms apart, roughly ten seconds.
        throw new InvalidOperationException("stand-in server did not start");
    }
}

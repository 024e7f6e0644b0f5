/*
 * Starts Azurite and cosmosdb-server as node processes on free loopback ports, once per test run,
 * and hands out the connection string, Cosmos endpoint and command-line settings that point the
 * service at them. The first use of Storage, CosmosUrl, Settings, Cosmos or Queue triggers the
 * start through a Lazy value. Cosmos returns a container client in the SharepointSync database and
 * Queue peeks at a storage queue, both against the started emulators.
 */
using System.Diagnostics;
using System.Net.Sockets;
using Microsoft.Azure.Cosmos;
using Microsoft.WindowsAzure.Storage;

namespace DravaRex.Tests;

/// <summary>
/// Azurite (Azure Table and Queue storage) and cosmosdb-server (Cosmos DB) of stubs/azure (npm ci there first),
/// started once on free loopback ports for the whole test run, and the settings that point SharepointSync at them.
/// </summary>
public static class AzureStandIns
{
    // The published keys of the storage and Cosmos DB emulators.
    private const string AccountKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
    private const string CosmosKey = "C2y6yDjf5/R+ob0N8A7Cgv30VRDJIWEHLM+4QDU5DE2nQ9nDuVTqobD4b8mGGyPMbIZnqyMsEcaGQy67XIw/Jw==";
    /// <summary>
    /// Lazy with a factory runs Start at most once even when several tests read it at the same
    /// time; if Start throws, the same exception is rethrown on every later read.
    /// </summary>
    private static readonly Lazy<(string Storage, string Cosmos)> started = new(Start);
    public static string Storage => started.Value.Storage;
    public static string CosmosUrl => started.Value.Cosmos;

    /// <summary>
    /// The storage and Cosmos settings come first and the caller's extra arguments follow, for
    /// example Settings("--x=1") gives three arguments.
    /// </summary>
    public static string[] Settings(params string[] more) =>
        new[] { $"--SharepointSync:StorageConnectionString={Storage}", $"--SharepointSync:cosmosDb:EndPointUrl={CosmosUrl}" }.Concat(more).ToArray();

    /// <summary>
    /// Gateway mode with LimitToEndpoint keeps the SDK on the given loopback URL instead of the
    /// endpoints the account reports.
    /// </summary>
    public static Container Cosmos(string container) =>
        new CosmosClient(CosmosUrl, CosmosKey, new CosmosClientOptions { ConnectionMode = ConnectionMode.Gateway, LimitToEndpoint = true }).GetContainer("SharepointSync", container);

    /// <summary>
    /// The messages waiting on the queue.
    /// </summary>
    public static async Task<string[]> Queue(string name)
    {
        var queue = CloudStorageAccount.Parse(Storage).CreateCloudQueueClient().GetQueueReference(name);
        // Peeking leaves the messages on the queue and returns at most 32; a queue that does not
        // exist gives an empty array rather than an error.
        return await queue.ExistsAsync() ? (await queue.PeekMessagesAsync(32)).Select(m => m.AsString).ToArray() : Array.Empty<string>();
    }

    private static (string, string) Start()
    {
        string modules = Path.Combine(ServiceFixture.ProjectDir, "..", "stubs", "azure", "node_modules");
        if (!Directory.Exists(modules))
        {
            throw new InvalidOperationException("the Azure stand-ins are not installed: npm ci --prefix stubs/azure");
        }
        // Four ports are taken because Azurite serves blob, queue and table on separate ports next
        // to the Cosmos port.
        int blob = ServiceFixture.FreePort(), queue = ServiceFixture.FreePort(), table = ServiceFixture.FreePort(), cosmos = ServiceFixture.FreePort();
        Run(Path.Combine(modules, "azurite", "dist", "src", "azurite.js"), "--silent", "--inMemoryPersistence", "--disableTelemetry",
            "--blobPort", blob.ToString(), "--queuePort", queue.ToString(), "--tablePort", table.ToString());
        Run(Path.Combine(modules, "@vercel", "cosmosdb-server", "lib", "cli.js"), "--host", "127.0.0.1", "--port", cosmos.ToString(), "--no-ssl");
        // Only the queue, table and Cosmos ports are awaited; the blob port is not.
        foreach (int port in new[] { queue, table, cosmos })
        {
            // Each port is tried up to 101 times, 100 ms apart, so roughly ten seconds; on the
            // last try the filter is false and the SocketException propagates out of Start.
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Dispose();
                    break;
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }
        // Path-style endpoints carry the emulator account name devstoreaccount1 after the host and
        // port.
        string at(int port) => $"http://127.0.0.1:{port}/devstoreaccount1";
        return ($"DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey={AccountKey};BlobEndpoint={at(blob)};QueueEndpoint={at(queue)};TableEndpoint={at(table)}",
            $"http://127.0.0.1:{cosmos}/");
    }

    /// <summary>
    /// Starts a node script without waiting for it; the process is killed when the test process
    /// exits.
    /// </summary>
    private static void Run(string script, params string[] args)
    {
        var start = new ProcessStartInfo("node") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(script);
        args.ToList().ForEach(start.ArgumentList.Add);
        var process = Process.Start(start)!;
        AppDomain.CurrentDomain.ProcessExit += (_, _) => process.Kill();
    }
}

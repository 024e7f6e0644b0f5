using System;
using System.Collections.Concurrent;
using Common.Modals;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// Keeps the SharePoint migration job instances of this service: "createInstance" adds one,
    /// "deleteInstance" removes it.
    /// </summary>
    public static class JobManager
    {
        public static string proxyAddress;

        public static ConcurrentDictionary<string, DateTime> Instances = new ConcurrentDictionary<string, DateTime>();

        public static bool ManageSPJobInstance(string json)
        {
            SPJobInstance job = JsonConvert.DeserializeObject<SPJobInstance>(json);
            if (job.Command == "createInstance")
            {
                return Instances.TryAdd(job.instanceKey, DateTime.UtcNow);
            }
            return job.Command == "deleteInstance" && Instances.TryRemove(job.instanceKey, out _);
        }
    }
}

/*
 * Ties a web host's lifetime to the Windows service control manager: starting the service starts
 * the host, and stopping it blocks until the host has shut down.
 */
using System.ServiceProcess;
using Microsoft.AspNetCore.Hosting;

namespace DravaRex
{
    /// <summary>
    /// Runs the web host as a Windows service.
    /// </summary>
    public class CustomWebHostService : ServiceBase
    {
        private readonly IWebHost _host;

        public CustomWebHostService(IWebHost host)
        {
            _host = host;
        }

        protected override void OnStart(string[] args)
        {
            _host.Start();
        }

        protected override void OnStop()
        {
            _host.StopAsync().GetAwaiter().GetResult();
        }
    }
}

/*
 * Builds an ASP.NET Core web host from Startup. On Windows, when the process is not interactive
 * and has no --console flag, the host runs as a Windows service through CustomWebHostService;
 * otherwise it runs in the console.
 */
using System;
using System.IO;
using System.Linq;
using DravaRex.Controllers;
using Common;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using Microsoft.Extensions.Logging.Log4Net.AspNetCore;

namespace DravaRex
{
    public class Program
    {
        /// <summary>
        /// Runs in the console; started by the Windows service manager (without --console) it
        /// runs as a service from the folder of its binaries.
        /// </summary>
        public static void Main(string[] args)
        {
            // Environment.UserInteractive is false when the service manager starts the process.
            // The --console flag forces console mode anyway.
            bool isService = OperatingSystem.IsWindows() && !Environment.UserInteractive && !args.Contains("--console");
            if (isService)
            {
                // Done before the host is built, so relative paths such as "./Resources" resolve
                // against the binaries' folder instead of the service's default working directory.
                Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            }
            // The --console flag is removed so it is not handed to the host's command-line
            // configuration.
            IWebHost host = WebHost.CreateDefaultBuilder(args.Where(arg => arg != "--console").ToArray()).UseStartup<Startup>().Build();
            if (isService)
            {
                host.RunAsCustomService();
            }
            else
            {
                host.Run();
            }
        }
    }

    public static class WebHostServiceExtensions
    {

        public static void RunAsCustomService(this IWebHost host)
        {
            // ServiceBase.Run blocks until the service stops.
            ServiceBase.Run(new CustomWebHostService(host));
        }

    }
}

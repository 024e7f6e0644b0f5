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
    public static class WebHostServiceExtensions
    {

        public static void RunAsCustomService(this IWebHost host)
        {
            var webHostService = new CustomWebHostService(host);
            ServiceBase.Run(webHostService);
        }

    }
}

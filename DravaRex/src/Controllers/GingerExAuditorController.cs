/*
 * Serves the GingerExAuditor page as a static file from disk and renders an error view tagged with
 * a request id.
 */
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;

using System;
using System.IO;

namespace DravaRex.Controllers
{
    public class GingerExAuditorController : Controller
    {
        public IActionResult Index()
        {
            // Resolved against the process working directory, so the folder the app starts in
            // decides which file is read.
            string indexHtmlPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot", "GingerExAuditor", "index.html");
            return PhysicalFile(indexHtmlPath, "text/html");
        }

        public IActionResult Error()
        {
            ViewData["RequestId"] = System.Diagnostics.Activity.Current?.Id ?? HttpContext.TraceIdentifier;
            return View();
        }
    }
}

/*
 * Serves the Grid page from a static index.html on disk and renders an error view carrying a
 * correlation id.
 */
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;

using System;
using System.IO;

namespace DravaRex.Controllers
{
    public class GridController : Controller
    {
        public IActionResult Index()
        {
            string indexHtmlPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot", "Grid", "index.html");
            return PhysicalFile(indexHtmlPath, "text/html");
        }

        public IActionResult Error()
        {
            // Uses the ambient Activity id when tracing is active, else the per-request trace
            // identifier.
            ViewData["RequestId"] = System.Diagnostics.Activity.Current?.Id ?? HttpContext.TraceIdentifier;
            return View();
        }
    }
}

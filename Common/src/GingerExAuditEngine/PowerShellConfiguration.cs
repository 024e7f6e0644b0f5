/*
 * Options for one PowerShell run: whether remote, plus output and error callbacks.
 */
namespace GingerExAuditEngine
{
    using System;

    public class PowerShellConfiguration
    {
        public bool IsRemote { get; set; }

        public Action<string> OnOutput { get; set; }

        public Action<string> OnError { get; set; }
    }
}

namespace GingerExAuditEngine
{
    /// <summary>
    /// Runs an action's PowerShell command. The request's input is handed to the script as the
    /// string variable $InputJson; the script leaves its answer in $result.
    /// </summary>
    public class PowerShellExecutor
    {
        private readonly string command;
        private readonly string input;
        private readonly string executingDirectory;

        public PowerShellExecutor(string command, string input, string executingDirectory)
        {
            this.command = command;
            this.input = input;
            this.executingDirectory = executingDirectory;
        }

        public object DoExecute()
        {
            var script = "$InputJson = '" + (this.input ?? string.Empty).Replace("'", "''") + "'\n" + this.command;
            return new PowerShellCommandExecutor(new PowerShellConfiguration()).Execute(script, this.executingDirectory, "result");
        }
    }
}

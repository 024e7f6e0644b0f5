/*
 * Runs a PowerShell script in a fresh local or WS-Management runspace, waits for it to finish, and
 * returns the value of a named variable that the script leaves in session state. Execute gets its
 * runspace from CreateRunspace, subscribes handlers to the output collection and stream events,
 * and then blocks until the pipeline ends. Error records raise a per-instance counter, which
 * Execute resets at the start of each call and checks afterwards. Messages reach the caller only
 * through the configuration's OnOutput and OnError callbacks.
 */
namespace GingerExAuditEngine
{
    using System;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;

    public class PowerShellCommandExecutor
    {
        private readonly PowerShellConfiguration powerShellConfiguration;

        /// <summary>
        /// Instance state: incremented by the error handler during the pipeline and read once it
        /// has ended.
        /// </summary>
        private int errorCounter = 0;

        public PowerShellCommandExecutor(PowerShellConfiguration powerShellConfiguration)
        {
            this.powerShellConfiguration = powerShellConfiguration;
        }

        /// <summary>
        /// Returns the variable named outVariableName, or an empty string when it is missing, null
        /// or a PSObject; throws if the script wrote any error.
        /// </summary>
        public object Execute(string script, string executingDirectory, string outVariableName)
        {
            this.errorCounter = 0;
            using (Runspace runspace = CreateRunspace())
            {
                runspace.Open();
                using (var powerShell = System.Management.Automation.PowerShell.Create())
                {
                    powerShell.Runspace = runspace;

                    if (!string.IsNullOrEmpty(executingDirectory))
                    {
                        // Set before the script is added so relative paths in the script resolve
                        // against this directory; a null or empty value keeps the runspace's
                        // default location.
                        powerShell.Runspace.SessionStateProxy.Path.SetLocation(executingDirectory);
                    }

                    powerShell.AddScript(script);
                    powerShell.Streams.Error.DataAdded += this.OnPowerShellError;
                    powerShell.Streams.Debug.DataAdded += this.OnPowerShellDebug;
                    powerShell.Streams.Warning.DataAdded += this.OnPowerShellWarning;
                    powerShell.Streams.Progress.DataAdded += this.OnPowerShellProgress;
                    powerShell.Streams.Verbose.DataAdded += this.OnPowerShellVerbose;

                    var outputCollection = new PSDataCollection<PSObject>();
                    outputCollection.DataAdded += this.OnOutput;

                    // No input is piped in; each object the script emits goes into
                    // outputCollection and fires OnOutput as it arrives.
                    IAsyncResult asyncResult = powerShell.BeginInvoke<PSObject, PSObject>(null, outputCollection);

                    // waiting for job to complete
                    powerShell.EndInvoke(asyncResult);
                    // Read from the runspace's session state after completion, so the script must
                    // assign the variable at a scope visible there; an unknown name yields null.
                    var result = powerShell.Runspace.SessionStateProxy.PSVariable.GetValue(outVariableName);
                    if (this.errorCounter > 0)
                    {
                        // Only the first recorded error is rethrown, as its inner exception when it
                        // has one. The result variable has already been read, but it is not returned.
                        throw powerShell.Streams.Error[0].Exception.InnerException ?? powerShell.Streams.Error[0].Exception;
                    }

                    // A script that sets the variable to 5 returns 5, while an unset variable or a
                    // PSObject value becomes "".
                    if (result is PSObject || ((dynamic)result) == null)
                    {
                        result = string.Empty;
                    }

                    return result;
                }
            }
        }

        private Runspace CreateRunspace()
        {
            if (this.powerShellConfiguration.IsRemote)
            {
                var wsManConnectionInfo = new WSManConnectionInfo();
                // Negotiate lets the connection use either Kerberos or NTLM.
                wsManConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Negotiate;

                return RunspaceFactory.CreateRunspace(wsManConnectionInfo);
            }
            else
            {
                return RunspaceFactory.CreateRunspace();
            }
        }

        private void OnOutput(object sender, DataAddedEventArgs e)
        {
            this.WriteObjectList("PS", sender, e);
        }

        private void OnPowerShellVerbose(object sender, DataAddedEventArgs e)
        {
            this.WriteObjectList("PS VERBOSE: ", sender, e);
        }

        private void OnPowerShellProgress(object sender, DataAddedEventArgs e)
        {
            this.WriteObjectList("PS PROGRESS", sender, e);
        }

        private void OnPowerShellWarning(object sender, DataAddedEventArgs e)
        {
            this.WriteObjectList("PS WARNING", sender, e);
        }

        private void OnPowerShellDebug(object sender, DataAddedEventArgs e)
        {
            this.WriteObjectList("PS DEBUG", sender, e);
        }

        private void OnPowerShellError(object sender, DataAddedEventArgs e)
        {
            this.errorCounter += 1;
            this.WriteErrorList("PS ERROR", sender, e);
        }

        /// <summary>
        /// Writes the item added at e.Index as "kind: item" to OnOutput; senders that are not
        /// PSObject collections produce no message.
        /// </summary>
        private void WriteObjectList(string kind, object sender, DataAddedEventArgs e)
        {
            if (this.powerShellConfiguration.OnOutput == null)
            {
                return;
            }

            if (sender is PSDataCollection<PSObject> list)
            {
                var item = list[e.Index];
                this.powerShellConfiguration.OnOutput($"{kind}: {item}");
            }
        }

        /// <summary>
        /// Same pattern for error records, but only the record's exception text is passed to
        /// OnError.
        /// </summary>
        private void WriteErrorList(string kind, object sender, DataAddedEventArgs e)
        {
            if (this.powerShellConfiguration.OnError == null)
            {
                return;
            }

            if (sender is PSDataCollection<ErrorRecord> list)
            {
                var item = list[e.Index];
                this.powerShellConfiguration.OnError($"{kind}: {item.Exception}");
            }
        }
    }
}

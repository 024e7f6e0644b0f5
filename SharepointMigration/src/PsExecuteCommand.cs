/*
 * Wraps one local PowerShell runspace, opened in the constructor and shared by every call, to run
 * PnP setup, raw scripts or single commands. Each call builds its own pipeline, which is disposed
 * when the call returns, and Dispose releases the runspace itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace SharepointMigration
{
    public class PsExecuteCommand
    {
        private Runspace rs;

        public PsExecuteCommand()
        {
            this.rs = RunspaceFactory.CreateRunspace();
            this.rs.Open();
        }
        /// <summary>
        /// Runs three steps in order, each in its own pipeline: set the execution policy, install
        /// the NuGet package provider that Install-Module relies on, then install the
        /// SharePointPnPPowerShellOnline module. An exception stops the remaining steps, is printed
        /// to the console and is rethrown.
        /// </summary>
        public void install()
        {
            try
            {
                using var powerShellObject = this.rs.CreatePipeline();
                powerShellObject.Commands.AddScript("Set-ExecutionPolicy RemoteSigned");
                powerShellObject.Invoke();
                using var powerShellObjectPro = this.rs.CreatePipeline();
                powerShellObjectPro.Commands.AddScript("Install-PackageProvider -Name NuGet -MinimumVersion 2.8.5.201 -Force");
                powerShellObjectPro.Invoke();
                using var powerShellObjectMod = this.rs.CreatePipeline();
                powerShellObjectMod.Commands.AddScript("Install-Module SharePointPnPPowerShellOnline");
                powerShellObjectMod.Invoke();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                throw;
            }
            
        }

        /// <summary>
        /// The text is parsed as a script, so it may hold several statements or a pipeline; the
        /// output objects are returned.
        /// </summary>
        public Collection<PSObject> ExecuteScript(string script)
        {
            try
            {
                using var powerShellObject = this.rs.CreatePipeline();
                powerShellObject.Commands.AddScript(script);
                return powerShellObject.Invoke();
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Unlike ExecuteScript, cmdletString is the name of a single command, not script text.
        /// Parameters are attached in the order given, and a null array adds none.
        /// </summary>
        public Collection<PSObject> ExecuteCommand(string cmdletString, params CommandParameter[] parameters)
        {
            try
            {
                using var powerShellObject = this.rs.CreatePipeline();
                var command = new Command(cmdletString);
                if (parameters != null)
                {
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                }
                powerShellObject.Commands.Add(command);
                return powerShellObject.Invoke();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Releases the runspace shared by all pipelines; nothing in this class reopens it.
        /// </summary>
        public void Dispose()
        {
            if(this.rs != null)
            {
                this.rs.Dispose();
            }
        }
    }
}

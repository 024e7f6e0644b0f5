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
        public void install()
        {
            try
            {
                var powerShellObject = this.rs.CreatePipeline();
                powerShellObject.Commands.AddScript("Set-ExecutionPolicy RemoteSigned");
                powerShellObject.Invoke();
                powerShellObject.Dispose();
                var powerShellObjectPro = this.rs.CreatePipeline();
                powerShellObjectPro.Commands.AddScript("Install-PackageProvider -Name NuGet -MinimumVersion 2.8.5.201 -Force");
                powerShellObjectPro.Invoke();
                powerShellObjectPro.Dispose();
                var powerShellObjectMod = this.rs.CreatePipeline();
                powerShellObjectMod.Commands.AddScript("Install-Module SharePointPnPPowerShellOnline");
                powerShellObjectMod.Invoke();
                powerShellObjectMod.Dispose();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            
        }

        public Collection<PSObject> ExecuteScript(string script)
        {
            try
            {
                var powerShellObject = this.rs.CreatePipeline();
                powerShellObject.Commands.AddScript(script);
                return powerShellObject.Invoke();
            }
            catch (Exception)
            {
                return null;
            }

        }

        public Collection<PSObject> ExecuteCommand(string cmdletString, params CommandParameter[] parameters)
        {
            try
            {
                var powerShellObject = this.rs.CreatePipeline();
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
                return null;
            }
        }

        public void Dispose()
        {
            if(this.rs != null)
            {
                this.rs.Dispose();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.CSharpTimer;
using Jering.Javascript.NodeJS;

namespace Common
{
    /// <summary>
    /// Calls one exported function of a script library file; the function gets the input, the
    /// service host, the client ids and the licence hosts, and answers with a JSON string.
    /// </summary>
    public class NodeService
    {
        public static string AppName;

        /// <summary>
        /// Scheduled calls waiting for CSharpTimer to start them.
        /// </summary>
        public static Queue<NodeFunctionCallInfo> NodeQueuedCall = new Queue<NodeFunctionCallInfo>();

        private readonly string _command;
        private readonly INodeJSService _nodeServices;
        private readonly string _libraryPath;
        private readonly string _input;
        private readonly string _serviceHost;
        private readonly string _clientId;
        private readonly object _licenseInfo;
        private readonly string _ofcAppclientId;

        public NodeService(string command, INodeJSService nodeServices, string libraryPath, string input = null, string serviceHost = null,
            string clientId = null, object licenseInfo = null, string ofcAppclientId = null)
        {
            _command = command;
            _nodeServices = nodeServices;
            _libraryPath = libraryPath;
            _input = input;
            _serviceHost = serviceHost;
            _clientId = clientId;
            _licenseInfo = licenseInfo;
            _ofcAppclientId = ofcAppclientId;
        }

        /// <summary>
        /// A direct call runs the function and returns its answer. A scheduled call is queued
        /// instead while CSharpTimer runs to start it, and answers "Queued".
        /// </summary>
        public async Task<dynamic> DoExecute(bool isDirectCall = true)
        {
            if (!isDirectCall && Common.CSharpTimer.CSharpTimer.stateTimer != null)
            {
                lock (NodeQueuedCall)
                {
                    NodeQueuedCall.Enqueue(new NodeFunctionCallInfo
                    {
                        Command = _command, libraryPath = _libraryPath, input = _input, serviceHost = _serviceHost,
                        clientId = _clientId, licenseInfo = _licenseInfo, ofcAppclientId = _ofcAppclientId,
                        QueuedTime = DateTime.UtcNow.ToString("o")
                    });
                }
                return "Queued";
            }
            return await Invoke(_command, _libraryPath, _input, _serviceHost, _clientId, _licenseInfo, _ofcAppclientId);
        }

        /// <summary>
        /// Starts a queued call without waiting for it to finish.
        /// </summary>
        public Task InitiateNodeFunction(NodeFunctionCallInfo info)
        {
            _ = Invoke(info.Command, info.libraryPath, info.input, info.serviceHost, info.clientId, (object)info.licenseInfo, info.ofcAppclientId);
            return Task.CompletedTask;
        }

        private Task<string> Invoke(string command, string libraryPath, string input, string serviceHost, string clientId, object licenseInfo, string ofcAppclientId)
        {
            return _nodeServices.InvokeFromFileAsync<string>(libraryPath, command, new object[] { input, serviceHost, clientId, licenseInfo, ofcAppclientId, AppName });
        }
    }
}

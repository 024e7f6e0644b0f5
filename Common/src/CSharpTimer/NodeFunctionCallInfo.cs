/*
 * Holds one queued Node function call as plain get/set properties with no validation. CSharpTimer
 * builds a NodeService from Command, libraryPath and input, then passes the whole object to
 * InitiateNodeFunction. A call that fails to start is put back on the queue as the same instance.
 */
namespace Common.CSharpTimer
{
    public class NodeFunctionCallInfo
    {
        private string _Command;
        private string _libraryPath;
        private string _input;
        /// <summary>
        /// Typed dynamic, so any shape can be stored and member access on it is checked only at
        /// runtime.
        /// </summary>
        private dynamic _licenseInfo;
        private string _serviceHost;
        private string _clientId;
        private string _ofcAppclientId;

        /// <summary>
        /// Kept as a string rather than a DateTime; nothing here enforces a format or checks that a
        /// value was set.
        /// </summary>
        private string _QueuedTime;

        public string Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }

        public string libraryPath
        {
            get
            {
                return _libraryPath;
            }
            set
            {
                _libraryPath = value;
            }
        }

        /// <summary>
        /// Passed to the NodeService constructor and also written to the log once the schedule is
        /// triggered.
        /// </summary>
        public string input
        {
            get
            {
                return _input;
            }
            set
            {
                _input = value;
            }
        }

        public dynamic licenseInfo
        {
            get
            {
                return _licenseInfo;
            }
            set
            {
                _licenseInfo = value;
            }
        }

        public string serviceHost
        {
            get
            {
                return _serviceHost;
            }
            set
            {
                _serviceHost = value;
            }
        }

        public string clientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
            }
        }

        public string ofcAppclientId
        {
            get
            {
                return _ofcAppclientId;
            }
            set
            {
                _ofcAppclientId = value;
            }
        }

        public string QueuedTime
        {
            get
            {
                return _QueuedTime;
            }
            set
            {
                _QueuedTime = value;
            }
        }
    }
}

/*
 * Holds the outcome of a migration step as mutable properties: its status, message, progress text,
 * an untyped result payload and a stop flag.
 */
using System;

namespace SharepointMigration.common
{
    public class MigrationStatus
    {
        private string _Status;

        public String Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _Message;

        public String Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        private string _ProgressMsg;

        public String ProgressMsg
        {
            get { return _ProgressMsg; }
            set { _ProgressMsg = value; }
        }
        private object _Results;

        /// <summary>
        /// Typed as object, so readers must cast it to whatever the producing code stored.
        /// </summary>
        public object Results
        {
            get { return _Results; }
            set { _Results = value; }
        }

        private bool _IsStopMigration;

        public bool IsStopMigration
        {
            get { return _IsStopMigration; }
            set { _IsStopMigration = value; }
        }
    }
}

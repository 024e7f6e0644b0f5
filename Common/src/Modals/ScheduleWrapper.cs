/*
 * Carries one schedule entry as sixteen string properties, each a plain get and set over its own
 * private field. Nothing here is parsed or checked: the schedule value, the run and creation
 * times, the status and the type are all free text. Two entries can therefore disagree in format,
 * and callers must agree on one. Every property is null on a new instance until it is assigned.
 */
using System;
using System.Security.Cryptography;


namespace Common.Modals
{
    public class ScheduleWrapper
    {
        private string title;

        private string description;

        private string scheduleId;

        private string schedule;

        private string actionName;

        private string input;

        private string libraryKey;

        private string lastRunTime;

        private string nextRunTime;

        private string startTime;

        private string createdTime;

        private string lastUpdatedTime;

        private string lastRunStatus;

        private string type;

        private string key;

        private string indexFileName;

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public string ScheduleId
        {
            get
            {
                return this.scheduleId;
            }
            set
            {
                this.scheduleId = value;
            }
        }

        /// <summary>
        /// Schedule and ScheduleId are separate fields, and setting one never changes the other.
        /// </summary>
        public string Schedule
        {
            get
            {
                return this.schedule;
            }
            set
            {
                this.schedule = value;
            }
        }

        public string ActionName
        {
            get
            {
                return this.actionName;
            }
            set
            {
                this.actionName = value;
            }
        }

        /// <summary>
        /// Input is stored as an opaque string. Any structure inside it is known only to the code
        /// that reads it.
        /// </summary>
        public string Input
        {
            get
            {
                return this.input;
            }
            set
            {
                this.input = value;
            }
        }

        public string LibraryKey
        {
            get
            {
                return this.libraryKey;
            }
            set
            {
                this.libraryKey = value;
            }
        }

        /// <summary>
        /// The run and creation times are strings, so sorting or comparing them compares text
        /// rather than instants unless a caller parses them first. Nothing here keeps NextRunTime
        /// later than LastRunTime or StartTime.
        /// </summary>
        public string LastRunTime
        {
            get
            {
                return this.lastRunTime;
            }
            set
            {
                this.lastRunTime = value;
            }
        }

        public string NextRunTime
        {
            get
            {
                return this.nextRunTime;
            }
            set
            {
                this.nextRunTime = value;
            }
        }

        public string StartTime
        {
            get
            {
                return this.startTime;
            }
            set
            {
                this.startTime = value;
            }
        }

        public string CreatedTime
        {
            get
            {
                return this.createdTime;
            }
            set
            {
                this.createdTime = value;
            }
        }

        public string LastUpdatedTime
        {
            get
            {
                return this.lastUpdatedTime;
            }
            set
            {
                this.lastUpdatedTime = value;
            }
        }

        public string LastRunStatus
        {
            get
            {
                return this.lastRunStatus;
            }
            set
            {
                this.lastRunStatus = value;
            }
        }

        /// <summary>
        /// Type, Key and IndexFileName are unconstrained strings like the rest, and null is a valid
        /// state for each of them.
        /// </summary>
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public string IndexFileName
        {
            get
            {
                return this.indexFileName;
            }
            set
            {
                this.indexFileName = value;
            }
        }
    }
}

/*
 * Holds one job's identity, type, status, timing and configuration as plain settable properties
 * with no logic or validation.
 */
using System;

namespace SharepointMigration.common
{
    public class JobSettings
    {
        public string JobId { get; set; }

        public string JobName { get; set; }

        public string JobType { get; set; }

        public string JobStatus { get; set; }

        /// <summary>
        /// Every time value here is a string, so this class enforces no format and no order between
        /// start and end values.
        /// </summary>
        public string JobCreatedTime { get; set; }

        public string JobLastRunTime { get; set; }

        public string JobLastReRunTime { get; set; }

        public string LastRunStartTime { get; set; }

        public string LastRunEndTime { get; set; }

        public string LastRetryStartTime { get; set; }

        public string LastRetryEndTime { get; set; }

        public string LastReRunStartTime { get; set; }

        public string LastReRunEndTime { get; set; }

        public string LastRestartStartTime { get; set; }

        public string LastRestartEndTime { get; set; }

        public string SchemaVersion { get; set; }

        /// <summary>
        /// Total size is kept as text, so no unit or arithmetic is applied here.
        /// </summary>
        public string TotalMigratedFileSize { get; set; }

        /// <summary>
        /// Defaults to false unless a caller sets it.
        /// </summary>
        public bool IsUsersMappingEdit { get; set; }

        public String MigrationType { get; set; }

        /// <summary>
        /// Stored as a plain string that is never parsed here or checked against MigrationType.
        /// </summary>
        public String MigrationSettings { get; set; }

    }
}

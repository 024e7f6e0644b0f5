/*
 * Records the outcome of migrating one file: source and target site, library, file and item
 * identifiers, folder locations, file and folder metadata, per-version results and permissions,
 * plus action and status strings. VersionDetail pairs a version number with its own status and
 * status code, and its instances are collected in the Versions list.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class FileMigrationResult
    {
        public string JobId { get; set; }

        public Guid SourceSiteId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public string LibraryName { get; set; }
        public Guid SourceLibraryId { get; set; }
        public Guid TargetLibraryId { get; set; }
        public string FileName { get; set; }
        public Guid SourceFileId { get; set; }
        public Guid TargetFileId { get; set; }
        public DateTime LastModifiedTime { get; set; }
        /// <summary>
        /// Typed as object, unlike the long FileLength below, so it accepts any value and readers
        /// must cast it back.
        /// </summary>
        public object FileSize { get; set; }
        public long FileLength { get; set; }

        public string FileServerRelativeUrl { get; set; }

        public string TargetFolderPath { get; set; }

        public string SourceFolderServerRelativeUrl { get; set; }

        public string TargetFolderServerRelativeUrl { get; set; }

        public string TargetRootFolderServerRelativeUrl { get; set; }

        /// <summary>
        /// Both folder times are object-typed, so nothing here enforces that they hold DateTime
        /// values.
        /// </summary>
        public Object SourceFolderCreatedTime { get; set; }
        public Object SourceFolderModifiedTime { get; set; }

        /// <summary>
        /// The folder name in source environment
        /// </summary>
        public string SourceFolderName { get; set; }

        /// <summary>
        /// The folder name in destination environment
        /// </summary>
        public string TargetFolderName { get; set; }

        /// <summary>
        /// Number of files in folder
        /// </summary>
        public int FilesCount { get; set; }

        /// <summary>
        /// Auto-properties start as null and nothing in this class allocates them, so callers must
        /// assign a list before adding.
        /// </summary>
        public List<VersionDetail> Versions { get; set; }

        public List<ItemPermissions> Permissions { get; set; }

        public string Action { get; set; }

        public string Status { get; set; }
        public string StatusCode { get; set; }

        public int SourceItemId { get; set; }
        public int TargetItemId { get; set; }

        public bool IsLookUpField { get; set; }
    }

    public class VersionDetail
    {
        public string Number { get; set; }
        public string Status { get; set; }

        public string StatusCode { get; set; }
    }
}

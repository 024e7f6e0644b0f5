/*
 * Checks MigrationHistory's JSON bookkeeping. A site status entry is keyed by source and target
 * URL and keeps its ID across calls, and repeated CreateStatusFile calls accumulate handlers. A
 * separate file record for the same site pair holds per-file upload statuses, which are read back
 * through a dynamic view.
 */
using System;
using System.Collections.Generic;
using SharepointMigration;
using SharepointMigration.common;
using Xunit;

namespace SharepointMigration.Tests
{
    /// <summary>J30: MigrationHistory's status files beside the DLL.</summary>
    public class MigrationHistoryTests
    {
        [Fact]
        public void StatusFilesKeepSitesHandlersAndFiles()
        {
            // A random site path gives this run its own entry instead of one left by an earlier
            // run.
            var source = "https://contoso.sharepoint.example/sites/" + Guid.NewGuid().ToString("N");
            var info = new MigrateInfo { SourceSiteUrl = source, TargetSiteUrl = source + "-new", Handlers = new List<string> { "Lists" } };
            var site = MigrationHistory.GetOrCreateSiteStatusFile(info);
            // A second call with the same info returns the existing entry's ID instead of creating
            // a new one.
            Assert.Equal(site.ID, MigrationHistory.GetOrCreateSiteStatusFile(info).ID);
            MigrationHistory.CreateStatusFile(site.ID + ".json", info);
            info.Handlers = new List<string> { "Pages" };
            // Writing again with a different handler list adds to the stored handlers, giving
            // "Lists" then "Pages".
            MigrationHistory.CreateStatusFile(site.ID + ".json", info);
            Assert.Equal(new[] { "Lists", "Pages" }, MigrationHistory.GetMigrationInfo(site.ID + ".json").Handlers);

            // Creates the file record before the lookup below reads it.
            MigrationHistory.CreateFileJsonIfNotExists();
            var files = MigrationHistory.GetSiteInfoFromFileJson(source, source + "-new");
            Assert.Equal(files.ID, MigrationHistory.GetSiteInfoFromFileJson(source, source + "-new").ID);
            var path = MigrationHistory.CreateStatusFileJsonIfNotExists(files.ID);
            // The entry is added under Files, where the dynamic read below finds it at index 0.
            MigrationHistory.AddFileStatus(files.ID, new StatusFile { FileName = "plan.txt", Status = Constant.UploadStatus });
            dynamic status = MigrationHistory.GetFileDataAsDynamic(path);
            Assert.Equal("plan.txt", (string)status.Files[0].FileName);
        }
    }
}

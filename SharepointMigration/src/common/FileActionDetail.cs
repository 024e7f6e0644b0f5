/*
 * Tracks a file by Guid, with its version and status kept as free-form strings.
 */
using System;

namespace SharepointMigration.common
{
    public class FileActionDetail
    {
        public Guid Id { get; set; }
        public String Version { get; set; }
        public String Status { get; set; }
    }
}

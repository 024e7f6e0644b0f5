/*
 * Pairs list and library indexes with a list of SiteActionResult entries, which stays null until
 * it is assigned.
 */
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class SiteErrorActionResult
    {
        public int ListIndex { get; set; }
        public int LibraryIndex { get; set; }
        public List<SiteActionResult> ErrorActionResult { get; set; }
    }
}

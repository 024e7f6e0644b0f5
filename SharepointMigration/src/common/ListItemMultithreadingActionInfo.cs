/*
 * Snapshot of one list item for an action: its id and display name, field values in raw and text
 * form, and permission data, with TargetItemId recording the matching target item.
 */
using System.Collections.Generic;
using Microsoft.SharePoint.Client;

namespace SharepointMigration.common
{
    public class ListItemMultithreadingActionInfo
    {
        public string ActionName { get; set; }
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public object ServerObjectIsNull { get; set; }
        public object FileSystemObjectType { get; set; }
        public Dictionary<string, object> FieldValues { get; set; }
        public FieldStringValues FieldValuesAsText { get; set; }
        public bool HasUniqueRoleAssignment { get; set; }
        public RoleAssignmentCollection RoleAssignments { get; set; }
        public int TargetItemId { get; set; }
    }
}

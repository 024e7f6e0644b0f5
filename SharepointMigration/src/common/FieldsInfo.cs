/*
 * Describes one list field by list title, display name, string ID and its schema XML.
 */
namespace SharepointMigration.common
{
    public class FieldsInfo
    {
        public string ListTitle { get; set; }
        public string DisplayName { get; set; }
        public string ID { get; set; }
        public string SchemaXml { get; set; }
    }
}

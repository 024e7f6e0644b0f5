/*
 * Holds a DLL path, a database path, name and table name, and a service host for group mailbox
 * migration.
 */
namespace Common.Modals
{
    public class MailBoxMigrationSettings
    {
        public string MailMigrationDllPath { get; set; }
        public string GroupMailMigrationDBPath { get; set; }
        public string GroupMailMigrationDBName { get; set; }
        public string GroupMailMigrationTableName { get; set; }
        public string ServiceHost { get; set; }
    }
}

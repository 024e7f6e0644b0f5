/*
 * Settings naming the database, its user and schedule tables, and its file path.
 */
namespace Common.Modals
{
    public class CommonDBSettings
    {
        public string DatabaseName { get; set; }
        public string UserTableName { get; set; }
        public string ScheduleTableName { get; set; }
        public string DBPath { get; set; }
    }
}

using System.Collections.Generic;
using Common.Modals;

namespace Common
{
    /// <summary>
    /// The store of DBManager under its second name: the static members hand on to DBManager's.
    /// </summary>
    public class DBManagerV2 : DBManager
    {
        private DBManagerV2() : base(null, null)
        {
        }

        public static void init(CommonDBSettings sqlSettings, NodeConfig nodeConfig, JalviMexAutomateDBSettings automateDBSettings,
            MailBoxMigrationSettings mailBoxMigrationSettings, SharepointMigrationSettings sharepointMigrationSettings)
        {
            new DBManager(sqlSettings, nodeConfig, automateDBSettings, mailBoxMigrationSettings, sharepointMigrationSettings);
        }

        /// <summary>
        /// Creates the database file with the user and schedule tables (and the schedule info
        /// table of JalviMexAutomate).
        /// </summary>
        public static void InitDbSetting()
        {
            CreateDatabaseAndTable(_sqlSettings.DBPath, _sqlSettings.UserTableName, null);
            CreateDatabaseAndTable(_sqlSettings.DBPath, _sqlSettings.ScheduleTableName, null);
            if (_automateDBSettings != null)
            {
                CreateDatabaseAndTable(_sqlSettings.DBPath, _automateDBSettings.ScheduleInfoTableName, null);
            }
        }

        public static new string CreateDatabaseAndTable(string dbPath, string tableName, List<CreateTableScripts> scripts)
        {
            return new DBManager(null, null).CreateDatabaseAndTable(dbPath, tableName, scripts);
        }

        /// <summary>
        /// Reads the stored SharePoint credentials of a key from the general table of the given
        /// database file.
        /// </summary>
        public static SPUserInfo GetSharepointUserDetail(string key, string dbPath)
        {
            var rows = Query(dbPath, "SELECT * FROM " + _sharepointMigrationSettings.SpMigrationGeneralTableName + " WHERE key_Setting = @p0", key);
            return rows.Count == 0 ? null : rows[0].ToObject<SPUserInfo>();
        }

        public static new void RemoveDataFromDB(string tableName, string columnName, string value)
        {
            new DBManager(null, null).RemoveDataFromDB(tableName, columnName, value);
        }
    }
}

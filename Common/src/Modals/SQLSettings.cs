/*
 * Holds the database name, the database file path and the names of the tables the program uses,
 * including separate database-and-table pairs for two migration jobs. Every property wraps a
 * private field with no checks, so any value, null included, is stored as given. A new instance
 * has every name null until it is configured.
 */
using System;

namespace Common.Modals
{
   public class SQLSettings
    {
        private string _databaseName;
        public String DatabaseName { get => _databaseName; set => _databaseName = value; }
        private string _userTableName;
        public String UserTableName { get => _userTableName; set => _userTableName = value; }
        /// <summary>
        /// DBPath is stored as plain text; this class neither checks that the path exists nor
        /// combines it with DatabaseName.
        /// </summary>
        private string _dbPath;
        public String DBPath { get => _dbPath; set => _dbPath = value; }
        private string _scheduleTableName;
        public String ScheduleTableName { get => _scheduleTableName; set => _scheduleTableName = value; }
        private string _scheduleInfoTableName;
        public String ScheduleInfoTableName { get => _scheduleInfoTableName; set => _scheduleInfoTableName = value; }
        private string _tokenTableName;
        public String TokenTableName { get => _tokenTableName; set => _tokenTableName = value; }

        /// <summary>
        /// The account table names for the various services are each held separately, so each one
        /// must be set on its own; none falls back to another.
        /// </summary>
        private string _velsatoAccountTableName;
        public string VelsatoAccountTableName { get => _velsatoAccountTableName; set => _velsatoAccountTableName = value; }
        private string _oneDriveAccountTableName;
        public string OneDriveAccountTableName { get => _oneDriveAccountTableName; set => _oneDriveAccountTableName = value; }
        private string _historyTableName;
        public string HistoryTableName { get => _historyTableName; set => _historyTableName = value; }

        private string _plannerAccountTableName;
        public string PlannerAccountTableName { get => _plannerAccountTableName; set => _plannerAccountTableName = value; }

        private string _powerBiAccountTableName;
        public string PowerBiAccountTableName { get => _powerBiAccountTableName; set => _powerBiAccountTableName = value; }

        private string _toDoAccountTableName;
        public string ToDoAccountTableName { get => _toDoAccountTableName; set => _toDoAccountTableName = value; }
        private string _membersTableName;
        public string MembersTableName { get => _membersTableName; set => _membersTableName = value; }

        /// <summary>
        /// The group mail migration keeps its own database name beside its table name, independent
        /// of DatabaseName, so changing the main database leaves this pair untouched.
        /// </summary>
        private string _groupMailMigrationDBName;
        public string GroupMailMigrationDBName { get => _groupMailMigrationDBName; set => _groupMailMigrationDBName = value; }
        private string _groupMailMigrationTableName;
        public string GroupMailMigrationTableName { get => _groupMailMigrationTableName; set => _groupMailMigrationTableName = value; }

        /// <summary>
        /// Likewise, the Sp migration pair has its own database name and table name, set apart from
        /// DatabaseName.
        /// </summary>
        private string _spMigrationDBName;
        public string SpMigrationDBName { get => _spMigrationDBName; set => _spMigrationDBName = value; }
        private string _spMigrationTableName;
        public string SpMigrationTableName { get => _spMigrationTableName; set => _spMigrationTableName = value; }
    }
}

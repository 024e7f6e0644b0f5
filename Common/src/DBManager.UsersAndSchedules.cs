/*
 * Keeps the settings of every DBManager part in static fields that each constructor call
 * refreshes, and builds user, schedule and row helpers on a small SQLite layer. Query and Execute
 * open a new connection per call and bind their arguments in order as @p0, @p1 and so on. Records
 * are read back from their Details JSON and updated by merging changes into it and rewriting each
 * layout column. A DBManager must have been built with settings before any static member runs,
 * since they all read these fields.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common.Modals;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common
{
    /// <summary>
    /// User and schedule storage on the SQLite file at DBSettings DBPath. Tables take their
    /// columns from the column layouts at ConfigFilePath ("&lt;tableName&gt;Columns"); a Details
    /// column holds the whole record as JSON.
    /// </summary>
    public partial class DBManager
    {
        /// <summary>
        /// Shared by all instances and static members; the constructor is their only writer.
        /// </summary>
        protected static CommonDBSettings _sqlSettings;
        protected static NodeConfig _nodeConfig;
        protected static JalviMexAutomateDBSettings _automateDBSettings;
        protected static MailBoxMigrationSettings _mailBoxMigrationSettings;
        protected static SharepointMigrationSettings _sharepointMigrationSettings;
        protected static readonly ILog _logger = LogManager.GetLogger(typeof(DBManager));

        public string DBPath => _sqlSettings.DBPath;

        /// <summary>
        /// Null arguments keep the settings given before.
        /// </summary>
        public DBManager(CommonDBSettings sqlSettings, NodeConfig nodeConfig, JalviMexAutomateDBSettings automateDBSettings = null,
            MailBoxMigrationSettings mailBoxMigrationSettings = null, SharepointMigrationSettings sharepointMigrationSettings = null)
        {
            _sqlSettings = sqlSettings ?? _sqlSettings;
            _nodeConfig = nodeConfig ?? _nodeConfig;
            _automateDBSettings = automateDBSettings ?? _automateDBSettings;
            _mailBoxMigrationSettings = mailBoxMigrationSettings ?? _mailBoxMigrationSettings;
            _sharepointMigrationSettings = sharepointMigrationSettings ?? _sharepointMigrationSettings;
        }

        public string CreateDatabaseAndTable(string dbPath, string tableName, List<CreateTableScripts> scripts)
        {
            // SQLite creates a missing database file on open but not its folders, so the folders
            // are made first.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbPath)));
            if (scripts != null)
            {
                // CreateTable checks for the table and runs the scripts against DBPath, not
                // against dbPath.
                CreateTable(tableName, scripts).GetAwaiter().GetResult();
            }
            else
            {
                // Without scripts the layout becomes the definition; for example, columns UserId
                // TEXT and Details TEXT give (UserId TEXT,Details TEXT), and an existing table is
                // left as it is.
                var columns = GetColumns(tableName).Select(c => c.ColumnName + " " + c.ColumnType);
                RunQuery("CREATE TABLE IF NOT EXISTS " + tableName + " (" + string.Join(",", columns) + ")", dbPath).GetAwaiter().GetResult();
            }
            return "Table " + tableName + " created";
        }

        public bool CheckExist(string table, string dbPath)
        {
            // Views and indexes of that name don't count; only an entry of type table does.
            return Query(dbPath, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @p0", table).Count > 0;
        }

        /// <summary>
        /// Builds the SET list text. ActionTime is skipped and Details gets the whole object as
        /// JSON. Other columns take the same-named property, and columns with no such property or a
        /// null value are left out. For example, Name "A" gives Name = 'A'.
        /// </summary>
        public async Task<string> SetValues(List<ColumnSettings> settingsData, dynamic Data)
        {
            var values = new List<string>();
            foreach (ColumnSettings cs in settingsData.Where(c => c.ColumnName != "ActionTime"))
            {
                object value = cs.ColumnName == "Details" ? JsonConvert.SerializeObject(Data) : ((object)Data).GetType().GetProperty(cs.ColumnName)?.GetValue(Data);
                if (value != null)
                {
                    values.Add(cs.ColumnName + " = " + await GetValue(value));
                }
            }
            return string.Join(",", values);
        }

        public Task<object> GetSqlitePath()
        {
            return Task.FromResult<object>(DBPath);
        }

        /// <summary>
        /// Reads every record of the table named by input.
        /// </summary>
        public object DeserializeSqlite(string path, object input)
        {
            // input is pasted in as the table name exactly as given.
            return Query(path, "SELECT * FROM " + input);
        }

        public User AddUser(User user)
        {
            // Blocks until the insert finishes; errors that ExecuteInsertRow logs are thrown on
            // from here.
            ExecuteInsertRow(_sqlSettings.UserTableName, user, DBPath).GetAwaiter().GetResult();
            return user;
        }

        public void RemoveDataFromDB(string tableName, string columnName, string value)
        {
            // Only value is bound; the table and column names go into the text as given.
            Execute(DBPath, "DELETE FROM " + tableName + " WHERE " + columnName + " = @p0", value);
        }

        public static User GetUser(string userId)
        {
            // Reads and parses every user's Details to find one, and returns null when no UserId
            // matches.
            return GetAllDataFromUserTableDB(_sqlSettings.UserTableName).Find(u => u.UserId == userId);
        }

        public static List<User> GetAllDataFromUserTableDB(string tableName)
        {
            return ReadDetails<User>(tableName);
        }

        public static void UpdateUser(string userId, dynamic user)
        {
            UpdateDetails(_sqlSettings.UserTableName, "UserId", userId, user);
        }

        public static List<string> GetAllRoles()
        {
            return RoleManager.GetRoleInfos().Select(r => r.RoleName).ToList();
        }

        public static List<string> GetActionForRole(string role)
        {
            return RoleManager.GetActionsForRole(role);
        }

        public static ScheduleWrapper AddSchedule(ScheduleWrapper schedule)
        {
            // A schedule without an id gets a new GUID, and one without a creation time gets the
            // current UTC time in round-trip ("o") form.
            if (string.IsNullOrEmpty(schedule.ScheduleId))
            {
                schedule.ScheduleId = Guid.NewGuid().ToString();
            }
            schedule.CreatedTime = schedule.CreatedTime ?? DateTime.UtcNow.ToString("o");
            // A throwaway instance is enough, since the settings live in static fields and the
            // null arguments keep them.
            new DBManager(null, null).ExecuteInsertRow(_sqlSettings.ScheduleTableName, schedule, _sqlSettings.DBPath).GetAwaiter().GetResult();
            return schedule;
        }

        public static ScheduleWrapper GetSchedule(string scheduleId)
        {
            return GetAllSchedules().Find(s => s.ScheduleId == scheduleId);
        }

        public static List<ScheduleWrapper> GetAllSchedules()
        {
            return ReadDetails<ScheduleWrapper>(_sqlSettings.ScheduleTableName);
        }

        public static void UpdateSchedule(string scheduleId, dynamic schedule)
        {
            UpdateDetails(_sqlSettings.ScheduleTableName, "ScheduleId", scheduleId, schedule);
        }

        public static async Task<PowerBiSyncModel.ScheduleInfo> GetScheduleInfo(string scheduleId)
        {
            // Task.Yield hands an unfinished task back to the caller before the synchronous query
            // runs.
            await Task.Yield();
            var row = Query(_sqlSettings.DBPath, "SELECT * FROM " + _automateDBSettings.ScheduleInfoTableName + " WHERE ScheduleId = @p0", scheduleId).FirstOrDefault();
            // Null when no row has that ScheduleId.
            return row?.ToObject<PowerBiSyncModel.ScheduleInfo>();
        }

        /// <summary>
        /// Writes the object's values of the table's layout columns to the row whose key column
        /// holds keyValue.
        /// </summary>
        public static async Task UpdateDataInTable(string keyColumn, string keyValue, object data, string tableName)
        {
            await Task.Yield();
            JObject values = JObject.FromObject(data);
            // The key column is never rewritten. Columns that the object has no property for keep
            // their stored values.
            var columns = GetColumns(tableName).Where(c => c.ColumnName != keyColumn && values[c.ColumnName] != null).Select(c => c.ColumnName).ToList();
            // Arguments follow the SET order, and the key value takes the last number. For
            // example, columns A and B give SET A = @p0,B = @p1 WHERE key = @p2.
            var args = columns.Select(c => (object)ToText(values[c])).Append(keyValue).ToArray();
            Execute(_sqlSettings.DBPath, "UPDATE " + tableName + " SET " + string.Join(",", columns.Select((c, i) => c + " = @p" + i))
                + " WHERE " + keyColumn + " = @p" + columns.Count, args);
        }

        protected static List<ColumnSettings> GetColumns(string tableName)
        {
            ConfigDetails config = JsonConvert.DeserializeObject<ConfigDetails>(File.ReadAllText(Path.GetFullPath(_nodeConfig.ConfigFilePath)));
            // A table with neither its own layout nor a name ending in Account makes ToObject
            // below run on null and throw.
            JObject layouts = JObject.FromObject(config);
            // The account tables (VelsatoAccount, OneDriveAccount, ...) share one layout.
            return (layouts[tableName + "Columns"] ?? (tableName.EndsWith("Account") ? layouts["AccountTableColumns"] : null)).ToObject<List<ColumnSettings>>();
        }

        protected static List<T> ReadDetails<T>(string tableName)
        {
            return Query(_sqlSettings.DBPath, "SELECT Details FROM " + tableName).Select(r => JsonConvert.DeserializeObject<T>((string)r["Details"])).ToList();
        }

        /// <summary>
        /// Merges the changes into the stored record and writes it back with its layout columns.
        /// </summary>
        protected static void UpdateDetails(string tableName, string keyColumn, string keyValue, object changes)
        {
            // Each row holding the key is merged and rewritten; with no such row nothing changes.
            foreach (var row in Query(_sqlSettings.DBPath, "SELECT Details FROM " + tableName + " WHERE " + keyColumn + " = @p0", keyValue))
            {
                JObject details = JObject.Parse((string)row["Details"]);
                // Merge overwrites stored values with those in changes and keeps the rest: stored
                // {A:1,B:2} with changes {B:3} becomes {A:1,B:3}. Null values in changes are
                // ignored and arrays are appended to. The key is then set back, so changes cannot
                // move the record to another key.
                details.Merge(JObject.FromObject(changes));
                details[keyColumn] = keyValue;
                // The merged record feeds both the single columns and, serialized compactly, the
                // Details column, so both hold the same values.
                UpdateDataInTable(keyColumn, keyValue, new JObject(details.Properties()) { ["Details"] = details.ToString(Formatting.None) }, tableName).GetAwaiter().GetResult();
            }
        }

        private static string ToText(JToken token)
        {
            // Strings go in without JSON quotes; other tokens go in as compact JSON, so 3 becomes
            // "3" and [1,2] becomes "[1,2]".
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }

        protected static List<JObject> Query(string dbPath, string sql, params object[] args)
        {
            // All rows are read in before the connection closes, so callers can use them
            // afterwards.
            var rows = new List<JObject>();
            using (var connection = Open(dbPath))
            using (var command = Command(connection, sql, args))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new JObject();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Each column becomes a property of the same name, and SQL NULL becomes a
                        // JSON null.
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : JToken.FromObject(reader.GetValue(i));
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        protected static int Execute(string dbPath, string sql, params object[] args)
        {
            using (var connection = Open(dbPath))
            using (var command = Command(connection, sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static SQLiteConnection Open(string dbPath)
        {
            // Each call opens its own connection, which the caller's using statement disposes.
            var connection = new SQLiteConnection(string.Concat("Data Source=", dbPath));
            connection.Open();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, object[] args)
        {
            var command = new SQLiteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
            {
                // Parameters are named by position, so the SQL must use @p0, @p1 and so on in the
                // order of args. A null argument is bound as SQL NULL.
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }
    }

    /// <summary>
    /// Holds one SQL statement for CreateTable to run; statements containing DBEmpty are skipped
    /// there.
    /// </summary>
    public class CreateTableScripts
    {
        public string Scripts { get; set; }
    }
}

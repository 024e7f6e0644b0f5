/*
 * Holds the string-built writers of DBManager. Inserts and updates take their columns from the
 * layout file, quote each value through GetValue, and pass the text to RunQuery, which opens one
 * connection per statement. CreateTable runs setup scripts once for a missing table. Deserialize
 * reads a whole table when the database file exists. The instance methods read the static
 * settings, so a DBManager must have been built with settings first.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Common.Modals;

using Microsoft.Extensions.DependencyInjection;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common
{
    public partial class DBManager
    {
        public async Task QueueWorkItemsInCloud(List<object> items)
        {
            await Task.Yield();
        }

        public async Task CreateTable(string table, List<CreateTableScripts> createtable)
        {
            try
            {
                // Scripts run only while the table is absent from DBPath, so a repeated call does
                // nothing.
                if (!this.CheckExist(table, this.DBPath))
                {
                    if (createtable != null && createtable.Count > 0)
                    {
                        // Scripts containing DBEmpty are skipped; a null Scripts value throws and
                        // lands in the catch below.
                        List<CreateTableScripts> scripts = createtable.Where(e => !e.Scripts.Contains("DBEmpty")).ToList();
                        if (scripts != null && scripts.Count > 0)
                        {
                            // Scripts run one at a time in list order, each on its own connection,
                            // so a table must come before statements that refer to it. A failing
                            // script stops the rest.
                            for (int i = 0; i < scripts.Count; i++)
                            {
                                await DBManager.RunQuery(scripts[i].Scripts, this.DBPath);
                                await Task.Yield();
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors are only logged, so callers are not told whether the table was made.
                DBManager._logger.Error("Error in create table " + table + ex);
            }
        }
        #region IDbMethods
        /// <summary>
        /// This method is used to add the sp data in to local storage
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="RowValues"></param>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public async Task ExecuteInsertRow(string tableName, dynamic RowValues, string dbPath)
        {
            try
            {
                // The layout is read on every insert; a table with no "<tableName>Columns" entry
                // throws here.
                ConfigDetails config = JsonConvert.DeserializeObject<ConfigDetails>(File.ReadAllText(Path.GetFullPath(DBManager._nodeConfig.ConfigFilePath)));
                List<ColumnSettings> settingsData = new List<ColumnSettings>();
                var columns = JObject.FromObject(config)[string.Concat(tableName, "Columns")].ToString();
                settingsData = JsonConvert.DeserializeObject<List<ColumnSettings>>(columns);
                List<object> ColumnsList = new List<object>();
                List<object> RowValuesList = new List<object>();
                foreach (ColumnSettings cs in settingsData)
                {
                    if (cs.ColumnName != "ActionTime")
                    {
                        dynamic settingValue;
                        if (cs.ColumnName == "Details")
                        {
                            settingValue = JsonConvert.SerializeObject(RowValues);
                        }
                        else
                        {
                            // Each other layout column needs a property of the same name on
                            // RowValues, or the insert throws.
                            settingValue = RowValues.GetType().GetProperty(cs.ColumnName).GetValue(RowValues);
                        }
                        // A null value drops both the column and its value, keeping the two lists
                        // aligned. For example, Id 7 with Name null gives INSERT INTO t(Id)
                        // VALUES('7').
                        if (settingValue != null)
                        {
                            ColumnsList.Add(cs.ColumnName);
                            dynamic ColValue = await GetValue(settingValue);
                            RowValuesList.Add(ColValue);
                        }
                    }
                }
                string columnList = string.Join(",", ColumnsList);
                string values = string.Join(",", RowValuesList);
                await DBManager.RunQuery("INSERT INTO " + tableName + "(" + columnList + ") VALUES(" + values + ")", dbPath);
            }
            catch(Exception ex)
            {
                DBManager._logger.Error("Error in add sp data in table " + tableName + ex);
                // Logged and thrown on, unlike the list overload, which returns false.
                throw ex;
            }
        }
        /// <summary>
        /// Inserts each row with its own statement. The result is true once rows are inserted, and
        /// false for an empty list or when a statement fails; rows inserted before a failure stay.
        /// </summary>
        public async Task<bool> ExecuteInsertRow(string tableName, List<dynamic> dbRows, string dbPath)
        {
            bool output = false;
            try
            {
                ConfigDetails config = JsonConvert.DeserializeObject<ConfigDetails>(File.ReadAllText(Path.GetFullPath(DBManager._nodeConfig.ConfigFilePath)));
                List<ColumnSettings> settingsData = new List<ColumnSettings>();
                var columns = JObject.FromObject(config)[tableName + "Columns"].ToString();
                settingsData = JsonConvert.DeserializeObject<List<ColumnSettings>>(columns);
                foreach (dynamic row in dbRows)
                {
                    List<object> ColumnsList = new List<object>();
                    List<object> RowValuesList = new List<object>();
                    foreach (ColumnSettings cs in settingsData.ToList())
                    {
                        if (cs.ColumnName != "ActionTime")
                        {
                            try
                            {
                                // Here a column is written only when the row has a non-null
                                // property of that name, Details included, and Details then holds
                                // the whole row as JSON. A missing property throws into the empty
                                // catch, so that column is simply left out.
                                if (row.GetType().GetProperty(cs.ColumnName).GetValue(row, null) != null)
                                {
                                    if (cs.ColumnName == "Details")
                                    {
                                        ColumnsList.Add(cs.ColumnName);
                                        dynamic ColValue = await GetValue(JsonConvert.SerializeObject(row,Formatting.None));
                                        RowValuesList.Add(ColValue);
                                    }
                                    else
                                    {
                                        ColumnsList.Add(cs.ColumnName);
                                        dynamic ColValue = await GetValue(row.GetType().GetProperty(cs.ColumnName).GetValue(row, null));
                                        RowValuesList.Add(ColValue);
                                    }
                                }
                            }
                            catch(Exception)
                            {

                            }
                        }
                    }
                    string columnList = string.Join(",", ColumnsList);
                    string values = string.Join(",", RowValuesList);
                    await DBManager.RunQuery("INSERT INTO " + tableName + "(" + columnList + ") VALUES(" + values + ")", dbPath);
                    // Set after each insert; a later failure still goes to the catch and turns the
                    // result to false.
                    output = true;
                }
                return output;
            }
            catch(Exception ex)
            {
                DBManager._logger.Error("Error in add sp data in tabel " + tableName + ex);
                output = false;
            }
            return output;
        }
        /// <summary>
        /// This method is used the execute the exist data or row in local database
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static async Task<int> ExecuteNonQueryAsync(string query, string dbPath)
        {
            int return_value = 0;
            using (SQLiteConnection connection = new SQLiteConnection(string.Concat("Data Source=", dbPath)))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, connection))
                {
                    // A timeout of int.MaxValue leaves long statements practically unbounded.
                    command.CommandTimeout = int.MaxValue;
                    return_value = command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            // The yield comes after the work, so the statement runs synchronously on the caller's
            // thread before the method first returns.
            await Task.Yield();
            return return_value;
        }
        /// <summary>
        /// This method is used to update the details in local database if offline and if online update in respective Database
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="Data"></param>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public async Task ExecuteUpdateRow(string tableName, dynamic Data, string dbPath)
        {
            try
            {
                ConfigDetails config = JsonConvert.DeserializeObject<ConfigDetails>(File.ReadAllText(Path.GetFullPath(DBManager._nodeConfig.ConfigFilePath)));
                List<ColumnSettings> settingsData = new List<ColumnSettings>();
                var columns = JObject.FromObject(config)[string.Concat(tableName, "Columns")].ToString();
                settingsData = JsonConvert.DeserializeObject<List<ColumnSettings>>(columns);
                // SetValues applies the same column rules as the inserts: ActionTime is skipped,
                // Details holds the whole JSON, and nulls are dropped.
                string setValues = await this.SetValues(settingsData, Data);
                // Data must carry a Filter property holding the whole condition, WHERE included
                // with a leading space (for example " WHERE Id = 7"), because it is pasted right
                // after the SET list.
                string condition = Data.Filter;
                await RunQuery(string.Concat("UPDATE ", tableName, " SET ", setValues, condition), dbPath);
            }
            catch(Exception ex)
            {
                // Errors are only logged, so callers see the same outcome whether or not the
                // update ran.
                DBManager._logger.Error("Error in update sp data in table " + tableName + "as" + ex);
            }
        }
        /// <summary>
        /// Executes raw SQL
        /// </summary>
        /// <param name="sqlQueryString"> The string designated to the database</param>
        /// <param name="dbPath">The Path of the Database</param>
        /// <returns></returns>
        public static async Task<int> RunQuery(string sqlQueryString, string dbPath)
        {
            int return_value = 0;
            using (SQLiteConnection connection = new SQLiteConnection(string.Concat("Data Source=", dbPath)))
            {
                // Control returns to the caller before the connection opens; the statement itself
                // then runs synchronously.
                await Task.Yield();
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlQueryString, connection))
                {
                    command.CommandTimeout = int.MaxValue;
                    // Returns the number of rows the statement changed.
                    return_value = command.ExecuteNonQuery();
                    connection.Close();
                }
                connection.Close();
            }
            return return_value;
        }

        #endregion IDbMethods

        #region Serialize
        public async Task<object> Deserialize(object input)
        {
            try
            {
                // With no database file yet, the result is null rather than an empty list, so
                // callers have to handle both.
                if (File.Exists((await this.GetSqlitePath()).ToString()))
                {
                    var output = this.DeserializeSqlite((await this.GetSqlitePath()).ToString(), input);
                    await Task.Yield();
                    return output;
                }
                return null;
            }
            catch(Exception)
            {
                throw;
            }
        }
        #endregion Serialize
    }
}

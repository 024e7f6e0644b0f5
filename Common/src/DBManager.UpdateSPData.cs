/*
 * Updates one row of a SQLite table from an object by building UPDATE text. The SET part takes the
 * table's configured columns and the WHERE part its configured indexed columns, both read from the
 * same-named properties of data. Each value is quoted through GetValue, and the statement runs
 * through RunQuery on the given path. Failures are logged and thrown on.
 */
using Common;
using Common.Modals;
using Jering.Javascript.NodeJS;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Common
{
    public partial class DBManager
    {
        public async Task UpdateSPDataInTable(string tableName, dynamic data, string DbPath)
        {
            try
            {
                _logger.Info("Update SP data in table");
                // The layout file is read again on every call. A table with no
                // "<tableName>Columns" or "<tableName>IndexedColumns" entry makes the ToString
                // below throw.
                ConfigDetails configDetailsDbObject = JsonConvert.DeserializeObject<ConfigDetails>(File.ReadAllText(Path.GetFullPath(_nodeConfig.ConfigFilePath)));
                List<ColumnSettings> indexedCols = new List<ColumnSettings>();

                JObject configJsonObj = JObject.FromObject(configDetailsDbObject);
                var cols = configJsonObj[tableName + "Columns"].ToString();
                var idxCols = configJsonObj[tableName + "IndexedColumns"].ToString();
                var colsList = JsonConvert.DeserializeObject<List<ColumnSettings>>(cols);
                indexedCols = JsonConvert.DeserializeObject<List<ColumnSettings>>(idxCols);
                var lstKeys = new List<object>();
                var lstVals = new List<object>();
                foreach (ColumnSettings d in colsList)
                {
                    // ActionTime is never written here. Details receives the whole object as JSON.
                    // Every other column needs a property of the same name on data, or the call
                    // throws.
                    if (d.ColumnName != "ActionTime")
                    {
                        dynamic value;
                        if (d.ColumnName == "Details")
                        {
                            value = JsonConvert.SerializeObject(data);
                        }
                        else
                        {
                            value = data.GetType().GetProperty(d.ColumnName).GetValue(data);
                        }
                        // Null values are left out of SET, so they keep their stored values. For
                        // example, Title "A" and Count 3 give Title= 'A',Count= '3'.
                        if (value != null)
                        {
                            value = await GetValue(value);
                            lstVals.Add(d.ColumnName + "= " + value);
                        }
                    }
                }

                string parms = string.Join(",", lstVals);
                foreach (ColumnSettings d in indexedCols)
                {
                    if (d.ColumnName != "ActionTime")
                    {
                        dynamic keyValue;
                        if (d.ColumnName == "Details")
                        {
                            keyValue = JsonConvert.SerializeObject(data);
                        }
                        else
                        {
                            keyValue = data.GetType().GetProperty(d.ColumnName).GetValue(data);
                        }
                        // Null key values drop out of the condition, so the row is matched on the
                        // remaining indexed columns joined by AND.
                        if (keyValue != null)
                        {
                            keyValue = await GetValue(keyValue);
                            lstKeys.Add(d.ColumnName + "= " + keyValue);
                        }
                    }
                }

                string where = string.Join(" AND ", lstKeys);

                var updateQuery = "UPDATE " + tableName + " SET " + parms + " WHERE " + where;
                await RunQuery(updateQuery, DbPath);

                _logger.Info("Data updated in table");

            }
            catch (Exception e)
            {
                _logger.Error("Error in update sp data in table  " + tableName + e);
                throw e;
            }
        }


    }
}

/*
 * Gives table entity types static helpers to read a row of Azure Table storage, test whether it
 * exists and delete it, and gives any entity an extension to insert or merge it. Each operation
 * gets its table through CloudStorage.CreateCloudTable, which parses ConnectionString and creates
 * the table if it is missing, so ConnectionString must be set before the first call.
 */
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

namespace Common.Storage
{
    /// <summary>
    /// Azure Table storage account of the service; the connection string comes from the settings.
    /// </summary>
    public static class CloudStorage
    {
        /// <summary>
        /// Points at the local storage emulator until replaced; read again on every
        /// CreateCloudTable call.
        /// </summary>
        public static string ConnectionString = "UseDevelopmentStorage=true";

        public static CloudTable CreateCloudTable(string tableName)
        {
            CloudTable table = CloudStorageAccount.Parse(ConnectionString).CreateCloudTableClient().GetTableReference(tableName);
            // Blocks on every call until the existence check or creation has finished.
            table.CreateIfNotExistsAsync().GetAwaiter().GetResult();
            return table;
        }
    }

    public class GingerTable : TableEntity
    {
        public static async Task<bool> IsExists<T>(string tableName, string partitionKey, string rowKey) where T : GingerTable, new()
        {
            return await Get<T>(tableName, partitionKey, rowKey) != null;
        }

        public static async Task<T> Get<T>(string tableName, string partitionKey, string rowKey) where T : GingerTable, new()
        {
            // A missing row leaves Result null, so Get gives null and IsExists gives false.
            TableResult result = await CloudStorage.CreateCloudTable(tableName).ExecuteAsync(TableOperation.Retrieve<T>(partitionKey, rowKey));
            return (T)result.Result;
        }

        public static async Task Delete<T>(string tableName, string partitionKey, string rowKey) where T : GingerTable, new()
        {
            // The entity is fetched first so the delete carries its ETag; a missing row means
            // nothing is sent.
            T entity = await Get<T>(tableName, partitionKey, rowKey);
            if (entity != null)
            {
                await CloudStorage.CreateCloudTable(tableName).ExecuteAsync(TableOperation.Delete(entity));
            }
        }
    }

    public static class GingerTableExtension
    {
        public static async Task<TableResult> InsertOrMerge(this ITableEntity entity, string tableName)
        {
            // Inserts the row, or merges its properties into an existing row with the same
            // PartitionKey and RowKey.
            return await CloudStorage.CreateCloudTable(tableName).ExecuteAsync(TableOperation.InsertOrMerge(entity));
        }
    }
}

/*
 * Defines table-storage row types for user tokens and running keys. Each type has a Create factory
 * that builds a fresh row from an input entity. The factory fixes the partition key to the entity
 * type name and derives the row key from the entity's identifying field.
 */
using Common.Storage;
using System;
using Microsoft.WindowsAzure.Storage.Table;

namespace Common.Models
{
    public class TableStorage
    {


        /// <summary>
        /// These type names double as partition keys, so all rows of one kind share a single
        /// partition.
        /// </summary>
        public class EntityTypes
        {
            public const string UserTokenEntity = "UserTokenEntity";
            public const string RunningKeyEntity = "RunningKeyEntity";
            public const string HistoryEntity = "HistoryEntity";
        }


        public class UserTokenEntity : GingerTable
        {
            public static readonly string PartitionKeySuffix = EntityTypes.UserTokenEntity;


            public string UserName { get; set; }
            public string UPN { get; set; }
            public string TenantId { get; set; }
            public string ObjectId { get; set; }
            public string EntityId { get; set; }
            public string RefreshToken { get; set; }
            public string W365AccessToken { get; set; }
            /// <summary>
            /// Each call gets a new EntityId, and UPN and UserName are lowercased, so UPN "ABC" and
            /// "abc" both give RowKey "abc" and address the same row. A null UPN, UserName,
            /// ObjectId or TenantId throws here.
            /// </summary>
            public static UserTokenEntity Create(UserTokenEntity entity)
            {
                return new UserTokenEntity()
                {
                    EntityId = Guid.NewGuid().ToString(),
                    PartitionKey = EntityTypes.UserTokenEntity,
                    RowKey = entity.UPN.ToLower(),
                    RefreshToken = entity.RefreshToken,
                    W365AccessToken = entity.W365AccessToken,
                    UserName = entity.UserName.ToLower(),
                    UPN = entity.UPN.ToLower(),
                    ObjectId = entity.ObjectId.ToString(),
                    TenantId = entity.TenantId.ToString(),
                };
            }
        }
        public class RunningKeyEntity : GingerTable
        {
            public static readonly string PartitionKeySuffix = EntityTypes.RunningKeyEntity;


            public string Key { get; set; }
            public string EntityId { get; set; }
            public string Type { get; set; }
            public string Status { get; set; }
            public string LastUpdatedTime { get; set; }

            /// <summary>
            /// Unlike the token row, RowKey is Key exactly as given, with no case change, and a
            /// fresh EntityId is generated on every call.
            /// </summary>
            public static RunningKeyEntity Create(RunningKeyEntity entity)
            {
                return new RunningKeyEntity()
                {
                    EntityId = Guid.NewGuid().ToString(),
                    PartitionKey = EntityTypes.RunningKeyEntity,
                    RowKey = entity.Key,
                    Key = entity.Key,
                    Type = entity.Type,
                    Status = entity.Status,
                    LastUpdatedTime = entity.LastUpdatedTime

                };
            }
        }

    }
}

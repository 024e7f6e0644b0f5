/*
 * Reads and writes user token records and running-key records in two cloud tables through the
 * CloudStorage, GingerTable and GingerTableExtension helpers. Most methods catch every exception
 * and return null, so null can mean either "not found" or "failed". CheckRunStatusForkey uses the
 * running-key table as a run marker: it sets a key to running and reports whether the caller may
 * go ahead.
 */
using Common.Modals;
using static Common.Models.TableStorage;
using Common.Storage;
using log4net;
using System;
using System.Threading.Tasks;
namespace Common.Service
{
    public class TableStorageService
    {
        /// <summary>
        /// Only CreateOrUpdateUserInfoInTableStorage writes to this log; the other catch blocks
        /// drop the exception.
        /// </summary>
        ILog _log;

        public TableStorageService(ILog log)
        {
            _log = log;
        }

        public void CreateTablesInTableStorage()
        {
            // The table names created here are the ones every other method passes to the storage
            // helpers.
            CloudStorage.CreateCloudTable("UserTokenEntity");
            CloudStorage.CreateCloudTable("RunningKeyEntity");
        }

        public async Task<UserTokenEntity> CreateOrUpdateUserInfoInTableStorage(UserTokenEntity userEntity)
        {
            try
            {
                // The entity built by UserTokenEntity.Create is what gets stored and returned, so
                // callers should use the return value rather than the object they passed in.
                UserTokenEntity userToken = UserTokenEntity.Create(userEntity);
                await GingerTableExtension.InsertOrMerge(userToken, "UserTokenEntity");
                return userToken;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return null;
            }
        }
        public async Task<UserTokenEntity> GetUserInfoFromTableStorage(string username)
        {
            try
            {
                UserTokenEntity userEntity = new UserTokenEntity();
                // A missing user and an exception both yield null, so callers cannot tell them
                // apart.
                var IsExists = await GingerTable.IsExists<UserTokenEntity>("UserTokenEntity", "UserTokenEntity", username);
                if (IsExists)
                {
                    userEntity = await GingerTable.Get<UserTokenEntity>("UserTokenEntity", "UserTokenEntity", username);
                }
                else
                {
                    userEntity = null;
                }
                return userEntity;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public async Task<string> DeleteUserInfoFromTableStorage(string username)
        {
            try
            {
                await GingerTable.Delete<UserTokenEntity>("UserTokenEntity", "UserTokenEntity", username);
                // The "Deleted" string is the only success signal; null means the delete threw.
                return "Deleted";
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public async Task<RunningKeyEntity> CreateOrUpdateRunningKeyInTableStorage(RunningKeyEntity entity)
        {
            try
            {
                // Stamps the caller's entity on every write with the round-trip "o" format,
                // including the local offset, which DateTime.Parse in CheckRunStatusForkey reads
                // back.
                entity.LastUpdatedTime = DateTime.Now.ToString("o");
                RunningKeyEntity keyInfo = RunningKeyEntity.Create(entity);
                await GingerTableExtension.InsertOrMerge(keyInfo, "RunningKeyEntity");
                return keyInfo;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public async Task<RunningKeyEntity> GetRunningKeyFromTableStorage(string key)
        {
            try
            {
                RunningKeyEntity runKeyEntity = new RunningKeyEntity();
                var IsExists = await GingerTable.IsExists<RunningKeyEntity>("RunningKeyEntity", "RunningKeyEntity", key);
                if (IsExists)
                {
                    runKeyEntity = await GingerTable.Get<RunningKeyEntity>("RunningKeyEntity", "RunningKeyEntity", key);
                }
                else
                {
                    runKeyEntity = null;
                }
                return runKeyEntity;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public async Task<string> DeleteRunningKeyInfoInfoFromTableStorage(string key)
        {
            try
            {
                await GingerTable.Delete<RunningKeyEntity>("RunningKeyEntity", "RunningKeyEntity", key);
                return "Deleted";
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when this call stored a new status and the write succeeded: a new key is
        /// created as running, a stored non-running key is switched to running, and a running key
        /// with no timestamp or one at least 60 minutes old is marked unknown. It returns false
        /// when the key is running with a recent stamp or when a write fails.
        /// </summary>
        public async Task<bool> CheckRunStatusForkey(string key, string type)
        {
            var runningKeyEntity = await GetRunningKeyFromTableStorage(key);
            if (runningKeyEntity == null)
            {
                RunningKeyEntity newEntity = new RunningKeyEntity();
                newEntity.Key = key;
                newEntity.Status = Constant.RunStatus;
                newEntity.Type = type;
                newEntity = await CreateOrUpdateRunningKeyInTableStorage(newEntity);
                return newEntity != null;
            }
            else
            {
                if (!runningKeyEntity.Status.ToString().Equals(Constant.RunStatus))
                {
                    runningKeyEntity.Status = Constant.RunStatus;
                    return await CreateOrUpdateRunningKeyInTableStorage(runningKeyEntity) != null;
                }
                else
                {
                    if (runningKeyEntity.Status.ToString().Equals(Constant.RunStatus))
                    {
                        if (runningKeyEntity.LastUpdatedTime == null)
                        {
                            runningKeyEntity.Status = Constant.UnknownStatus;
                            return await CreateOrUpdateRunningKeyInTableStorage(runningKeyEntity) != null;
                        }
                        DateTime dt = DateTime.Parse(runningKeyEntity.LastUpdatedTime);
                        // For example, a stamp of 10:00 read at 11:05 is 65 minutes old and is
                        // marked unknown, while at 10:30 the key counts as still running and the
                        // call returns false.
                        if ((DateTime.Now - dt).TotalMinutes >= 60)
                        {
                            runningKeyEntity.Status = Constant.UnknownStatus;
                            return await CreateOrUpdateRunningKeyInTableStorage(runningKeyEntity) != null;
                        }
                        return false;
                    }
                    return false;
                }
            }
        }
    }
}

/*
 * Runs a timer-driven loop that hands buffered migration actions to a Consumer and detects when a
 * document or list migration has finished. Callers put file and list-item actions into two locked
 * buffers. A Producer timer raises an event every 15 seconds, and on each tick the Host, once the
 * Consumer reports Ready, moves every buffered action into the Consumer and empties the buffers.
 * When the Consumer's migrated count equals its added-action count, the timer stops, the shared
 * SiteActionResult is marked completed or stopped, the job is written to the database, and the
 * next migration of the same kind is queued with this Host passed along.
 */
using Microsoft.SharePoint.Client;
using SharepointMigration.common;
using SharepointMigration.Migrate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Timers;
using log4net;
using System.Threading.Tasks;
using System.Linq;

/*
 For Multithreading - Adding each actions into a collections, Later Execute a action by pick each item in the collection once a  time.
 */
namespace SharepointMigration.Multithreading
{
    public sealed class Host : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Host));
        private readonly Producer _producer = new Producer();
        private readonly Consumer _consumer = new Consumer();
        private bool _disposed = false;
        /// <summary>
        /// Picks the completion branch; it must be set before the counts match, because a null
        /// value throws inside the check and that exception is only logged.
        /// </summary>
        public string MigrationActionName;
        /// <summary>
        /// When true, completion records the stopped status and code instead of the completed ones.
        /// </summary>
        public bool isStopMigration = false;
        // File Threading Collection
        private BlockingCollection<MultithreadingActionInfo> FileThreadingActions = new BlockingCollection<MultithreadingActionInfo>();
        // List Threading Collection
        private BlockingCollection<ListItemMultithreadingActionInfo> ListThreadingActions = new BlockingCollection<ListItemMultithreadingActionInfo>();
        /// <summary>
        /// Guards both buffers, including their swap for fresh collections during the check, so an
        /// Add cannot land in a collection that is being disposed.
        /// </summary>
        private readonly object threadingActionsLock = new object();

        public Host()
        {
            // Subscribing here means every timer tick runs the completion check.
            _producer.CompleteFileMigrationCheck += OnCompleteFileMigrationCheck;
        }

        public void Start() => _consumer.Start();

        public void TimerStart() => _producer.Start();

        public void TimerStop() => _producer.Stop();

        public void Init(SiteDetail SourceSiteDetail, SiteDetail TargetSiteDetail, MigrateInfo MigrateInfo, Migration Migration, sourceTargetCtx SourceTargetCtx)
        {
            _consumer.Init(SourceSiteDetail, TargetSiteDetail, MigrateInfo, this, Migration, SourceTargetCtx);
        }

        public void setDocumentId(Guid sourceDocumentLibraryId, Guid targetDocumentLibraryId, SiteActionResult SiteActionResult, string ProgressingMessage, ListItemCommonInfo listItemCommonInfo)
        {
            _consumer.SetDocumentId(sourceDocumentLibraryId, targetDocumentLibraryId, SiteActionResult, ProgressingMessage, listItemCommonInfo);
        }

        public void SetListInfo(ListItemCommonInfo listItemCommonInfo, SiteActionResult SiteActionResult)
        {
            _consumer.SetListInfo(listItemCommonInfo, SiteActionResult);
        }

        public void Stop() 
        {
            _producer.Stop();
            _consumer.Stop();
        }

        /// <summary>
        /// The argument is dynamic, so the Consumer overload is chosen at run time from the
        /// object's actual type.
        /// </summary>
        public void AddMultithreadingAction(dynamic ActionInfo)
        {
            _consumer.AddMultithreadingAction(ActionInfo);
        }

        public void AddFilethreadingAction(MultithreadingActionInfo FilethreadingAction)
        {
            lock (threadingActionsLock) FileThreadingActions.Add(FilethreadingAction);
        }

        public void AddListItemMultithreadingAction(ListItemMultithreadingActionInfo ListItemInfo)
        {
            lock (threadingActionsLock) ListThreadingActions.Add(ListItemInfo);
        }

        public void AddFileActionDetail(FileActionDetail FileActionDetail)
        {
            // Goes straight to the Consumer without the buffer lock.
            _consumer.FileActionDetails.Add(FileActionDetail);

        }
        public void Dispose()
        {
            // A second Dispose does nothing.
            if (!_disposed)
            {
                Stop();
                _producer.Dispose();
                _consumer.Dispose();
                _disposed = true;
            }
        }

        private async Task CompleteFileMigrationCheck()
        {
            //Overall Files migration status
            log.Info("CompleteFileMigrationCheck");
            if (_consumer.Ready)
            {
                log.Info("Consumenr Ready");
                log.Info("FilesCount:" + _consumer.AddActionCount + " - MigratedCount:" + _consumer.MigratedCount);
                // The lock covers only the following if, so the enumerate, dispose and replace
                // steps happen without an Add in between.
                lock (threadingActionsLock)
                if (FileThreadingActions.Count > 0)
                {
                    log.Info("File action count : " + (FileThreadingActions.Count).ToString());
                    foreach (MultithreadingActionInfo fileAction in FileThreadingActions)
                    {
                        AddMultithreadingAction(fileAction);
                    }
                    // Enumerating a BlockingCollection does not remove items, so replacing it with
                    // a new instance is what empties the buffer after the hand-off.
                    FileThreadingActions.Dispose();
                    FileThreadingActions = new BlockingCollection<MultithreadingActionInfo>();
                }
                lock (threadingActionsLock)
                if (ListThreadingActions.Count > 0)
                {
                    log.Info("List Item action count " + (ListThreadingActions.Count).ToString());
                    foreach (ListItemMultithreadingActionInfo ListAction in ListThreadingActions)
                    {
                        AddMultithreadingAction(ListAction);
                    }
                    ListThreadingActions.Dispose();
                    ListThreadingActions = new BlockingCollection<ListItemMultithreadingActionInfo>();
                }
                // Completion is reached only when the counts are equal, e.g. 120 added and 120
                // migrated; 120 added and 119 migrated waits for a later tick.
                if (_consumer.MigratedCount == _consumer.AddActionCount)
                {
                    // Stopping before the awaits keeps new ticks from starting this completion
                    // path again while the database update and queueing run.
                    TimerStop();
                    if (MigrationActionName.Equals(Constant.DocumentMigrationAction)
                                || MigrationActionName.Equals(Constant.RetryDocumentMigrationAction))
                    {
                        log.Info("Document migration completed for " + _consumer.SiteActionResult.SourceItemName);
                        _consumer.SiteActionResult.Status = isStopMigration ? Constant.MigrationStoppedStatus : "Documents Migrated";
                        _consumer.SiteActionResult.StatusCode = isStopMigration ? Constant.MigrationStoppedStatusCode : Constant.CompletedStatusCode;
                        // Writes the document library results, then starts the next document or
                        // retry migration on the same Host.
                        await _consumer.Migration.updateJobInDB(_consumer.MigrateInfo.SharepointMigrationSettings.LibraryActionResults, _consumer.SiteActionResult ,"Update");
                        if (MigrationActionName.Equals(Constant.DocumentMigrationAction))
                        {
                            await _consumer.Migration.QueueDocumentMigration(this, _consumer.MigrateInfo, _consumer.SourceTargetCtx);
                        }
                        if (MigrationActionName.Equals(Constant.RetryDocumentMigrationAction))
                        {
                            await _consumer.Migration.QueueRetryDocumentMigration(this, _consumer.MigrateInfo, _consumer.SourceTargetCtx);
                        }
                    }
                    else if (MigrationActionName.Equals(Constant.ListMigrationAction)
                                || MigrationActionName.Equals(Constant.RetryListMigrationAction))
                    {
                        log.Info("List migration completed for " + _consumer.SiteActionResult.SourceItemName);
                        _consumer.SiteActionResult.Status = isStopMigration ? Constant.MigrationStoppedStatus : "List Migrated Successfully";
                        _consumer.SiteActionResult.StatusCode = isStopMigration ? Constant.MigrationStoppedStatusCode : Constant.CompletedStatusCode;
                        // Same sequence as the document branch, but against the list results and
                        // the list queueing methods.
                        await _consumer.Migration.updateJobInDB(_consumer.MigrateInfo.SharepointMigrationSettings.ListActionResults, _consumer.SiteActionResult, "Update");
                        if (MigrationActionName.Equals(Constant.ListMigrationAction))
                        {
                            await _consumer.Migration.QueueListMigration(_consumer.MigrateInfo, this, _consumer.SourceTargetCtx);
                        }
                        if (MigrationActionName.Equals(Constant.RetryListMigrationAction))
                        {
                            await _consumer.Migration.QueueRetryListMigration(this, _consumer.MigrateInfo, _consumer.SourceTargetCtx);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same object that the completion check updates, so callers see its status
        /// once migration ends.
        /// </summary>
        public SiteActionResult GetSiteActionResult()
        {
            return _consumer.SiteActionResult;
        }

        /// <summary>
        /// An exception escaping an async void method is raised on the thread pool and can end the
        /// process, so every failure of the check is logged here instead.
        /// </summary>
        private async void OnCompleteFileMigrationCheck(object sender, EventArgs e)
        {
            try
            {
                await CompleteFileMigrationCheck();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

    }

    public sealed class Producer : IDisposable
    {
        /// <summary>
        /// System.Timers.Timer repeats by default and raises Elapsed on thread-pool threads, so a
        /// slow check can overlap the next tick.
        /// </summary>
        private readonly Timer _timer = new Timer(15000);
        private int _currentBatch = 1;
        private bool _disposed = false;
        public event EventHandler BatchAvailable;
        public event EventHandler CompleteFileMigrationCheck;

        public void Start()
        {
            // Each Start adds one Elapsed subscription and each Stop removes one, so calls should
            // be paired to avoid duplicate checks per tick.
            _timer.Elapsed += TimerElapsed;
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
            _timer.Elapsed -= TimerElapsed;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                Stop();
                _timer.Dispose();
                _disposed = true;
            }
        }

        /// <summary>
        /// Returns 50 consecutive numbers and advances the start, e.g. the first call gives 1 to 50
        /// and the second gives 51 to 100.
        /// </summary>
        public IEnumerable<int> GetNextBatch()
        {
            var batch = Enumerable.Range(_currentBatch, 50);

            _currentBatch += 50;

            return batch;
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Forwards the timer's sender and arguments unchanged to the completion-check
            // subscribers.
            CompleteFileMigrationCheck?.Invoke(sender, e);
        }
    }
}

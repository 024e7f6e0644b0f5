/*
 * Runs SharePoint migration actions from a shared queue on a background task, several at a time. A
 * caller runs Init to set site URLs, tokens and titles, then SetDocumentId or SetListInfo to set
 * per-list state, then Start, which launches Mainloop. Mainloop drains MultithreadingActions with
 * Parallel.ForEachAsync and sends each action to a Migration method chosen by its ActionName. File
 * actions can wait on completion records in FileActionDetails and push follow-up actions back into
 * the same queue. The AddActionCount and MigratedCount counters, with the queue length, decide
 * when MigrationAgent.SaveMigrationOnQueue is called, and Stop or Dispose cancels the loop and
 * clears the stored state.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.SharePoint.Client;
using Newtonsoft.Json;
using SharepointMigration.Actions;
using SharepointMigration.common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace SharepointMigration.Multithreading
{
	public sealed class Consumer : IDisposable
	{
		/// <summary>
		/// Items are dynamic, so their members are bound at runtime. Mainloop reads them through
		/// GetConsumingEnumerable, so the loop blocks while the queue is empty instead of ending.
		/// </summary>
		public readonly BlockingCollection<dynamic> MultithreadingActions = new BlockingCollection<dynamic>();
		private readonly TaskFactory _taskFactory = new TaskFactory();
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Host));
		private SiteDetail sourceSiteDetail = new SiteDetail();
		private SiteDetail targetSiteDetail = new SiteDetail();
		private CancellationTokenSource _cancelTokenSource;
		private Task _mainTask;
		public Migration Migration;
		private Host host;
		public MigrateInfo MigrateInfo;
		public sourceTargetCtx SourceTargetCtx;
		public SiteActionResult SiteActionResult;
		private string SourceToken;
		private string TargetToken;
		public string SourceSiteTitle;
		public string TargetSiteTitle;
		private Guid SourceListId;
		private Guid TargetListId;
		private bool VersionMigrated;
		private Uri SourceURL;
		private Uri TargetURL;
		/// <summary>
		/// FileCount is passed to GetFileWithVersion. MigratedCount is compared with AddActionCount
		/// in Mainloop to decide the final save.
		/// </summary>
		public int FileCount = 0;
		public int MigratedCount = 0;
		public int AddActionCount = 0;
		/// <summary>
		/// Completion records added by parallel workers, which is why a concurrent bag is used;
		/// WaitForBeforeFileVersion polls it.
		/// </summary>
		public ConcurrentBag<FileActionDetail> FileActionDetails = new ConcurrentBag<FileActionDetail>();
		public ListItemCommonInfo ListItemCommonInfo;
		public DateTime LastMigratedTime = DateTime.UtcNow;
		public string ProgressingMessage = "";
		/// <summary>
		/// Must finish before Start, because Mainloop builds every client context from SourceURL,
		/// TargetURL and the two tokens resolved here. new Uri throws if a SiteUrl is not a valid
		/// absolute URI.
		/// </summary>
		public async Task Init(SiteDetail SourceSiteDetail, SiteDetail TargetSiteDetail, common.MigrateInfo MigrateInfo, Host Host, Migration Migration, common.sourceTargetCtx SourceTargetCtx)
		{
			sourceSiteDetail = SourceSiteDetail;
			SourceURL = new Uri(SourceSiteDetail.SiteUrl);
			SourceToken = await Migration.tokenValidation(Migration.sourceSPToken, "site", false);
			targetSiteDetail = TargetSiteDetail;
			TargetURL = new Uri(TargetSiteDetail.SiteUrl);
			TargetToken = await Migration.tokenValidation(Migration.targetSPToken, "site", false);
			this.MigrateInfo = MigrateInfo;
			host = Host;
			this.SourceTargetCtx = SourceTargetCtx;
			SourceSiteTitle = SourceSiteDetail.SiteTitle;
			TargetSiteTitle = TargetSiteDetail.SiteTitle;
			this.Migration = Migration;
		}
		/// <summary>
		/// Resets all three counters. SetListInfo, by contrast, leaves the list ids, the message
		/// and FileCount as they were.
		/// </summary>
		public void SetDocumentId(Guid SourceListId, Guid TargetListId, SiteActionResult SiteActionResult, string ProgressingMessage, ListItemCommonInfo listItemCommonInfo)
		{
			//Reset value before migrate next subfolder or file
			this.SourceListId = SourceListId;
			this.TargetListId = TargetListId;
			this.SiteActionResult = SiteActionResult;
			this.ProgressingMessage = ProgressingMessage;
			ListItemCommonInfo = listItemCommonInfo;
			FileCount = 0;
			MigratedCount = 0;
			AddActionCount = 0;
		}
		/// <summary>
		/// Resets MigratedCount and AddActionCount but keeps FileCount, the list ids and
		/// ProgressingMessage.
		/// </summary>
		public void SetListInfo(ListItemCommonInfo ListItemCommonInfo, SiteActionResult SiteActionResult)
		{
			//Reset value before migrate next subfolder or file
			this.ListItemCommonInfo = ListItemCommonInfo;
			this.SiteActionResult = SiteActionResult;
			MigratedCount = 0;
			AddActionCount = 0;
		}
		/// <summary>
		/// Returns once Mainloop is scheduled. The catch only covers starting the task, not
		/// failures inside the loop, and the token passed to StartNew only stops a start that is
		/// already cancelled.
		/// </summary>
		public async Task Start()
		{
			try
			{
				_cancelTokenSource = new CancellationTokenSource();
				_mainTask = _taskFactory.StartNew(Mainloop, _cancelTokenSource.Token);
			}
			catch (OperationCanceledException)
			{
			}
		}
		/// <summary>
		/// Polls once a second until a completed record exists with the same Id and a Version equal
		/// to BeforeVersion. For example, a file action with BeforeVersion "2.0" waits until a
		/// CreateServerRelativeUrl action for that item records Version "2.0". There is no timeout
		/// or cancellation check, so it returns only when that record appears.
		/// </summary>
		private async Task WaitForBeforeFileVersion(Guid Id, string BeforeVersion)
		{
			while (!FileActionDetails.Any(x => (x.Id == Id && x.Version == BeforeVersion && x.Status == Constant.completedStatus)))
			{
				await Task.Delay(TimeSpan.FromSeconds(1));
			}
		}
		/// <summary>
		/// Forwards the stored per-list state to Migration.MigrateFileWithVersion, passing null for
		/// two of its arguments.
		/// </summary>
		private async Task MigrateFileWithVersion(ClientContext SourceCtx, ClientContext TargetCtx, MultithreadingActionInfo ActionInfo)
		{
			await Migration.MigrateFileWithVersion(MigrateInfo, ActionInfo.VersionLabel, SourceCtx, ActionInfo, null, ActionInfo.FileMigrationResult, ActionInfo.Message, TargetCtx, host, ListItemCommonInfo, SourceSiteTitle, TargetSiteTitle, null);
		}

		/// <summary>
		/// Runs at most config.ThreadCount actions at once. GetResult blocks this pool thread until
		/// the queue is completed or the token is cancelled, and a cancellation then surfaces
		/// through _mainTask.
		/// </summary>
		private void Mainloop()
		{
			log.Info("MultithreadingActions Count before start : " + MultithreadingActions.Count);
			Parallel.ForEachAsync(MultithreadingActions.GetConsumingEnumerable(), new ParallelOptions
			{
				MaxDegreeOfParallelism = Migration.config.ThreadCount,
				CancellationToken = _cancelTokenSource.Token
			}, async (ActionInfo, cancellationToken) =>
			{
				// ActionName is read at runtime; an item lacking a member used here fails with a
				// runtime binder exception.
				if (ActionInfo.ActionName == Constant.CreateServerRelativeUrlAction)
				{
					// Each action gets its contexts from ClientContextCheck, using its
					// IsSourceContext and IsTargetContext flags with the stored URLs and tokens.
					var contexts = Migration.ClientContextCheck(SourceURL, TargetURL, ActionInfo.IsSourceContext, ActionInfo.IsTargetContext, SourceToken, TargetToken);
					ClientContext SourceCtx = contexts.SourceCtx;
					ClientContext TargetCtx = contexts.TargetCtx;

					CreateServerRelativeUrlAction UpdateVersionObject = JsonConvert.DeserializeObject<CreateServerRelativeUrlAction>(ActionInfo.Message);
					// Only logs the problem; the folder migration below still runs with the empty
					// value.
					if (string.IsNullOrEmpty(UpdateVersionObject.TargetDecodedUrl))
					{
						log.Error("TargetDecodedUrl empty in CreateServerRelativeUrlAction: " + ActionInfo.Message);
					}
					var result = await Migration.migrateFolderCSOM(ActionInfo.VersionLabel, SourceCtx, UpdateVersionObject, TargetCtx, SourceSiteTitle, TargetSiteTitle, true);
					// The version update runs only when the deserialized action carries a
					// non-empty Version.
					if (UpdateVersionObject.Version != "")
					{
						Migration.updateVersionInTarget(TargetCtx, UpdateVersionObject.TargetUrl, SourceCtx, UpdateVersionObject.SourceUrl, UpdateVersionObject.Version, ActionInfo.TargetListId, ActionInfo.TargetListItemId, ActionInfo.TargetListItemUniqueId, ActionInfo.VersionLabel, host, ActionInfo.SourceListItemUniqueId, SourceSiteTitle, TargetSiteTitle);
					}
					// The delay is in milliseconds and blocks this worker's thread, so it also
					// holds one of the ThreadCount slots. Convert.ToInt32 throws if the configured
					// value is not numeric.
					var sleepTime = Convert.ToInt32(Migration.config.SleepTimeBetweenAction);
					Thread.Sleep(sleepTime);
					// This record is what releases any migrateFile action waiting in
					// WaitForBeforeFileVersion for this item and version.
					FileActionDetails.Add(new FileActionDetail
					{
						Id = ActionInfo.SourceListItemUniqueId,
						Status = Constant.completedStatus,
						Version = UpdateVersionObject.Version,
						VersionLabel = ActionInfo.VersionLabel
					});
				}
				else if (ActionInfo.ActionName == Constant.migrateFilePermissionAction)
				{
					var contexts = Migration.ClientContextCheck(SourceURL, TargetURL, ActionInfo.IsSourceContext, ActionInfo.IsTargetContext, SourceToken, TargetToken);
					ClientContext SourceCtx = contexts.SourceCtx;
					ClientContext TargetCtx = contexts.TargetCtx;

					MigrateFilePermissionAction UpdateFileInheritanceObject = JsonConvert.DeserializeObject<MigrateFilePermissionAction>(ActionInfo.Message);
					await Migration.migrateFilePermissionCSOM(ActionInfo.VersionLabel, SourceCtx, UpdateFileInheritanceObject, TargetCtx, SourceSiteTitle, TargetSiteTitle);

					var sleepTime = Convert.ToInt32(Migration.config.SleepTimeBetweenAction);
					Thread.Sleep(sleepTime);
					FileActionDetails.Add(new FileActionDetail
					{
						Id = ActionInfo.SourceListItemUniqueId,
						Status = Constant.completedStatus,
						VersionLabel = ActionInfo.VersionLabel
					});
				}
				else if (ActionInfo.ActionName == "migrateFileWithoutVersion")
				{
					// When SiteFolder is false the file is fetched and migrated. Otherwise the
					// message is treated as a folder action on the target, with the target context
					// passed as both contexts and the version fixed at "V1.0".
					if (SiteActionResult.SiteFolder == false)
					{
						var contexts = Migration.ClientContextCheck(SourceURL, TargetURL, ActionInfo.IsSourceContext, ActionInfo.IsTargetContext, SourceToken, TargetToken);
						ClientContext SourceCtx = contexts.SourceCtx;
						ClientContext TargetCtx = contexts.TargetCtx;

						var File = await Migration.GetFileWithVersion(ActionInfo.SourceServerRelativeUrl, ActionInfo.SourceDecodedUrl, MigrateInfo.MigrateVersionNumberStart, MigrateInfo.MigrateVersionNumberEnd, MigrateInfo.NoOfVersions, MigrateInfo.MigrateFileAction, FileCount, ActionInfo.SourceListId, ListItemCommonInfo, SourceCtx);
						// migrateDocument is skipped when GetFileWithVersion returned no file
						// name.
						if (File.Name is object)
						{
							await Migration.changeValidation.migrateDocument(File.ItemType, File.Version, File.Name, ActionInfo.SourceServerRelativeUrl, ActionInfo.TargetServerRelativeUrl, SiteActionResult, ActionInfo.Ctype, ActionInfo.TargetItemUniqueID, ActionInfo.TargetListId, ActionInfo.TargetListItemId, TargetCtx, SourceCtx, File.Version, SourceSiteTitle, TargetSiteTitle, host);
						}
					}
					else
					{
						var contexts = Migration.ClientContextCheck(SourceURL, TargetURL, ActionInfo.IsSourceContext, ActionInfo.IsTargetContext, SourceToken, TargetToken);
						ClientContext TargetCtx = contexts.TargetCtx;

						CreateServerRelativeUrlAction UpdateVersionObject = JsonConvert.DeserializeObject<CreateServerRelativeUrlAction>(ActionInfo.Message);
						await Migration.migrateFolderCSOM("V1.0", TargetCtx, UpdateVersionObject, TargetCtx, SourceSiteTitle, TargetSiteTitle, false);
					}
				}
				else if (ActionInfo.ActionName == Constant.migrateFileAction)
				{
					if (SiteActionResult.SiteFolder == false)
					{
						var contexts = Migration.ClientContextCheck(SourceURL, TargetURL, ActionInfo.IsSourceContext, ActionInfo.IsTargetContext, SourceToken, TargetToken);
						ClientContext SourceCtx = contexts.SourceCtx;
						ClientContext TargetCtx = contexts.TargetCtx;

						// Waits for the earlier version's record first, so versions of one file
						// reach the target in order.
						await WaitForBeforeFileVersion(ActionInfo.FileUniqueId, ActionInfo.BeforeVersion);
						foreach (MultithreadingActionInfo nextAction in Migration.FileMigration(MigrateInfo, SourceCtx, ActionInfo.SourceServerRelativeUrl, ActionInfo.SourceDecodedUrl, ActionInfo.Message, ActionInfo.TargetServerRelativeUrl, ActionInfo.IncludeItemsInSite, ActionInfo.ChildItemCount, ActionInfo.SourceFileExtension, ActionInfo.Checkoutuser, ActionInfo.Author, ActionInfo.Editor, ActionInfo.TargetListId, ActionInfo.FileCreatedDateTime, ActionInfo.FileModifiedDateTime, ActionInfo.FileMigrationResult, Message: ActionInfo.Message, SourceListItemUniqueId: ActionInfo.SourceListItemUniqueId, TargetCtx: TargetCtx, IsVersionList: ActionInfo.IsVersionList, ActionInfo: ActionInfo, TargetListId: ActionInfo.TargetListId, VersionLabel: ActionInfo.VersionLabel, SourceSiteTitle: SourceSiteTitle, TargetSiteTitle: TargetSiteTitle, TargetItemUniqueID: ActionInfo.TargetItemUniqueID))
						{
							// Each follow-up action goes through AddMultithreadingAction, which
							// raises AddActionCount. The final-save check below therefore cannot
							// match while these actions are still pending.
							AddMultithreadingAction(nextAction);
						}
					}
					else
					{
						var contexts = Migration.ClientContextCheck(SourceURL, TargetURL, ActionInfo.IsSourceContext, ActionInfo.IsTargetContext, SourceToken, TargetToken);
						ClientContext TargetCtx = contexts.TargetCtx;

						var UpdateVersionObject = JsonConvert.DeserializeObject<CreateServerRelativeUrlAction>(ActionInfo.Message);
						await Migration.migrateFolderCSOM("V1.0", TargetCtx, UpdateVersionObject, TargetCtx, SourceSiteTitle, TargetSiteTitle, false);
					}
				}
				FileMigrationResult fileMigrationResult = ActionInfo.FileMigrationResult;

				// The final save happens when the counters match and nothing is queued; for
				// example, 5 added, 5 migrated and an empty queue. Otherwise, during a library
				// resume, each CreateServerRelativeUrl action saves its own result.
				if (MigratedCount == AddActionCount && MultithreadingActions.Count == 0)
				{
					MigrationAgent.SaveMigrationOnQueue(Migration.config.ScopeId, Migration.config.Id, fileMigrationResult);
				}
				else
				{
					if (SiteActionResult.IsLibraryResume == true)
					{
						if (ActionInfo.ActionName == Constant.CreateServerRelativeUrlAction)
						{
							MigrationAgent.SaveMigrationOnQueue(Migration.config.ScopeId, Migration.config.Id, fileMigrationResult);
						}
					}
				}
			}).GetAwaiter().GetResult();
		}

		public void Stop()
		{
			Dispose();
		}
		/// <summary>
		/// Interlocked is used because parallel workers in Mainloop call this concurrently with
		/// outside producers.
		/// </summary>
		public void AddMultithreadingAction(dynamic ActionInfo)
		{
			MultithreadingActions.Add(ActionInfo);
			Interlocked.Increment(ref AddActionCount);
		}
		/// <summary>
		/// Does nothing if Start never ran, and a second call returns early because _mainTask has
		/// been set to null.
		/// </summary>
		public void Dispose()
		{
			if (_mainTask == null)
			{
				return;
			}
			if (!_cancelTokenSource.IsCancellationRequested)
			{
				_cancelTokenSource.Cancel();
				// Adds an empty action so that a consumer blocked on the empty queue receives an
				// item and can see the cancellation.
				MultithreadingActions.Add(new MultithreadingActionInfo());
				// Waits for Mainloop to end; the AggregateException from the cancelled or faulted
				// task is swallowed.
				try { _mainTask.Wait(); } catch (AggregateException) { }
				_cancelTokenSource.Dispose();
				_mainTask = null;
				MigrateInfo = null;
				SourceTargetCtx = null;
				SiteActionResult = null;
				sourceSiteDetail = null;
				targetSiteDetail = null;
				SourceToken = null;
				TargetToken = null;
				SourceSiteTitle = null;
				TargetSiteTitle = null;
				Migration = null;
				host = null;
				log.Info("Multithreading task disposed");
			}
		}
		/// <summary>
		/// True when nothing is waiting in the queue; actions already taken by workers are not
		/// counted.
		/// </summary>
		public bool Ready
		{
			get { return MultithreadingActions.Count == 0; }
		}
		/// <summary>
		/// Writes the number to the console and blocks the calling thread for three seconds.
		/// </summary>
		private static void Worker(int number)
		{
			Console.WriteLine("Processing {0}", number);
			System.Threading.Thread.Sleep(3000);
		}
	}
}

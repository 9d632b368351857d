/*
 * Brings the locally installed software in line with a contract's product versions, and reads
 * schedule and task records from local storage. UpdateSoftwareForContract collects the contract's
 * products, loads the stored file lists for the versions matching the contract version, and asks
 * ProductUpdater which products need updating. If any do, it updates them across every account
 * database path in the user's config and reports progress through ManageProgress. The schedule
 * methods attach tasks and triggers to schedules, and compute and save a schedule's next
 * execution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Security.Principal;
using System.IO;
using Newtonsoft.Json;
using galvotor.Library.Logging;
using galvotor.Library.BaseObjects;
using galvotor.Library.WcfClientManager;
using galvotor.Library.Assemblies;
using galvotor.Library.ProductUpdater;
using galvotor.Library.FileHandlers;
using galvotor.Common.Objects.Managers;
using galvotor.Common.Objects.Account;
using galvotor.Common.ServiceLayer;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Common.Objects.IoC;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Language;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Storage;
using IQToolkit;

namespace galvotor.Common.ServiceLayer
{
	public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
	{
		#region IAccountService members

		public void UpdateSoftwareForContract(string contractId, IAuthenticationService authenticationService)
		{
			// Kept on the instance so other members of the class can use it; the same object
			// supplies the UserId below.
			this.authenticationService = authenticationService;

			List<string> productsFromContract = storage.Session().GetTable<OfflineContractProduct>()
				.Where(w => w.ContractId == contractId && w.IsDeleted == false)
				.Select(s => s.ProductId).Distinct().ToList();

			string mainProduct = (from q in storage.Session().GetTable<OfflineContract>()
								  where q.Id == contractId
								  select q.ProductId).FirstOrDefault();

			// The main product joins the list only if missing: products {A, B} with main C become
			// {A, B, C}, while main A leaves {A, B}.
			if (!productsFromContract.Any(a => a.Equals(mainProduct)))
			{
				productsFromContract.Add(mainProduct);
			}

			// First throws if no contract has this id.
			var contract = AccountDatabase.Session().GetTable<OfflineContract>().First(w => w.Id == contractId);

			// ToList fetches the rows matching the version first, so the product filter runs in
			// memory against the list.
			var localContractVersions = storage.Session().GetTable<OfflineProductVersion>()
				.Where(w => w.Version == contract.Version)
				.ToList()
				.Where(w => productsFromContract.Contains(w.ProductId));

			var productVersions = new List<OfflineProductVersion>();
			foreach (var v in localContractVersions)
			{
				var productVersion = storage.Session().GetTable<OfflineProductVersionContent>().Where(w => w.Id == v.Id).FirstOrDefault();
				// Versions with no stored content are skipped and never reach the update check.
				if (productVersion == null || productVersion.ContentJson == null)
				{
					continue;
				}
				v.Files = JsonConvert.DeserializeObject<List<FileHash>>(productVersion.ContentJson);
				productVersions.Add(v);
			}

			SystemClient systemClient = null;

			var productsNeedingUpdate = ProductUpdater.CheckIfLocalVersionsVersusProductsNeedsUpdate(productVersions.ToArray(), contract.Version);

			if (productsNeedingUpdate != null && productsNeedingUpdate.Count > 0)
			{
				Logger.Instance.Info(string.Format("Updated software for account to version {0}. Attempting to update local software", contract.Version));

				ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressUpdatingLocalSoftwareVersion, languageCode));

				if (systemClient == null)
				{
					systemClient = new SystemClient(true, null, null, null);
				}

				// Gathers the database directory of every account in the user's config, skipping
				// null entries and empty paths.
				var allAccountPaths = new List<DirectoryInfo>();
				OfflineUserConfig offlineUserConfig = UserConfigFileManager.GetUserConfigById(authenticationService.UserId);

				if (offlineUserConfig.Accounts != null)
				{
					foreach (OfflineUserConfigAccount offlineUserConfigAccount in offlineUserConfig.Accounts)
					{
						if (offlineUserConfigAccount != null)
						{
							if (!string.IsNullOrEmpty(offlineUserConfigAccount.AccountDatabasePath))
							{
								allAccountPaths.Add(new DirectoryInfo(offlineUserConfigAccount.AccountDatabasePath));
							}
						}
					}
				}

				// The branch is read from the version file beside the executing assembly and
				// passed on to the updater.
				GalvotorVersion galvotorVersion = VersionFile.GetVersionInfoFromDirectory(AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

				ProductUpdater.UpdateBasedOnProducts(productsNeedingUpdate.ToArray(), systemClient, allAccountPaths, new DirectoryInfo(this.AccountDatabasePath), false, galvotorVersion.Branch);
			}
			// Set whether or not an update ran.
			ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressDoneCheckingAndUpdatingSoftware, languageCode));
		}

		public List<OfflineSchedule> GetScheduleConfigsForAccountAndUser(string accountId, string userId, string windowsUser)
		{
			var tblSchedule = storage.Session().GetTable<OfflineSchedule>();
			var tblScheduleTask = storage.Session().GetTable<OfflineScheduleTask>();
			var tblScheduleTrigger = storage.Session().GetTable<OfflineScheduleTrigger>();

			// ToLowerInvariant throws if accountId or userId is null.
			Logger.Instance.Debug("GetScheduleConfigsForAccountAndUser Windows user " + windowsUser + " accountId " + accountId.ToLowerInvariant() + " user id " + userId.ToLowerInvariant());

			Logger.Instance.Debug("GetScheduleConfigsForAccountAndUser Selecting all schedules");

			// Logs every non-deleted schedule for every account; this loop only writes to the log.
			foreach (var s in tblSchedule.Where(w => w.IsDeleted == false))
			{
				Logger.Instance.Debug("GetScheduleConfigsForAccountAndUser Schedule:" + s.WindowsUserName + " accountId " + s.AccountId + " user id " + s.UserId);

			}

			// Only the lowercased account id filters the result, so stored ids must be lowercase
			// to match; userId and windowsUser only appear in the log.
			var tblScheduleResult = tblSchedule.Where(w => w.IsDeleted == false &&
															w.AccountId == accountId.ToLowerInvariant()).ToList();

			foreach (var s in tblScheduleResult)
			{
				// Runs two queries per schedule, one for its tasks and one for its triggers.
				s.OfflineScheduledTasks = tblScheduleTask.Where(w => w.IsDeleted == false && w.ScheduleId == s.Id).ToList();
				s.OfflineScheduledTriggers = tblScheduleTrigger.Where(w => w.IsDeleted == false && w.ScheduleId == s.Id).ToList();
			}

			return tblScheduleResult;
		}

		public OfflineTask GetTaskForTaskId(string taskId)
		{
			var tblTask = storage.Session().GetTable<OfflineTask>();

			// Returns null when no task has this id.
			return tblTask.Where(w => w.Id == taskId)
				.FirstOrDefault();
		}


		public void CreateAndPersistNextScheduledExecutionForSchedule(OfflineSchedule schedule)
		{
			// Invalid executions are cleared before the next one is computed.
			CleanUpInvalidScheduleExecutions(schedule);

			schedule.OfflineScheduleExecution = GetNextScheduledExecutionForSchedule(schedule);

			// The new execution stays on the schedule even when it isn't saved; it is saved only
			// if Validate passes and one was produced.
			if (Validate(schedule) && schedule.OfflineScheduleExecution != null)
			{
				storage.Session().GetTable<OfflineScheduleExecution>().InsertOrUpdate(schedule.OfflineScheduleExecution);
			}
		}
		#endregion
	}
}

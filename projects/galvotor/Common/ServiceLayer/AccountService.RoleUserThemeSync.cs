/*
 * Keeps the local offline store for one account in step with the synchronization service. It
 * removes contracts the server reports as deleted, and it stores roles, user-contract roles, users
 * and theme metadata returned by the server. The deletion sends every locally stored contract id
 * to the server and removes the listed contracts and their dependent rows in one transaction. The
 * sync methods pass each server result, requested with the value GetLastChangeDate gives for that
 * table, to SynchOfflineTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.Communication.Theme;
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library;
using galvotor.Library.WcfClientManager;
using galvotor.Storage;
using Profile = galvotor.Common.Profile;
using galvotor.Common.Objects.IoC;
using Newtonsoft.Json;
using IQToolkit;
using IQToolkit.Ordering;
using galvotor.Library.ProductUpdater;
using System.ComponentModel.Design;

namespace galvotor.Common.ServiceLayer
{

    public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
    {
        #region Delete Method

        private void PurgeRemovedContracts()
        {
            try
            {
                // Local contract ids are stored as strings and parsed back to Guids for the
                // request; an id that does not parse throws and ends in the catch below.
                var allids = storage.Session().GetTable<OfflineContract>().Select(c => c.Id);
                var idList = new List<Guid>();
                foreach (var id in allids)
                {
                    idList.Add(Guid.Parse(id));
                }
                
                var result = _ServiceContext.SynchronizationClient.GetContractsToDeleteByAccountId(AccountId, idList);
                // A transaction is opened only when the call succeeds and lists at least one
                // contract, so an unsuccessful call deletes nothing.
                if (result.IsSuccessful && result.Result.Any())
                {
                    storage.Session().BeginTransaction();
                    foreach (var id in result.Result)
                    {
                        // Rows are removed children first: user-contract roles and contract
                        // products, then schedule tasks, then tasks, and the contract row last.
                        storage.Session().DeleteEntities(storage.Session().GetTable<OfflineUserContractRole>()
                            .Where(c => c.ContractId == id.ToString()));
                        storage.Session().DeleteEntities(storage.Session().GetTable<OfflineContractProduct>()
                            .Where(c => c.ContractId == id.ToString()));

                        // Schedule tasks are found through task ids, so they must be deleted while
                        // the tasks still exist.
                        foreach (var ct in storage.Session().GetTable<OfflineTask>()
                            .Where(c => c.ContractId == id.ToString()))
                        {
                            storage.Session().DeleteEntities(storage.Session().GetTable<OfflineScheduleTask>()
                                .Where(c => c.TaskId == ct.Id));
                        }

                        storage.Session().DeleteEntities(storage.Session().GetTable<OfflineTask>()
                            .Where(c => c.ContractId == id.ToString()));

                        storage.Session().DeleteEntities(storage.Session().GetTable<OfflineContract>()
                            .Where(c => c.Id == id.ToString()));
                    }
                    storage.Session().CommitTransaction();
                }
            }
            catch{
                // Any exception rolls the work back and is swallowed, so the caller gets no error.
                storage.Session().RollBackTransaction();
            }
        }

        #endregion
        #region Get Multiple Method
        
        private void SyncRoles()
        {
            // Unlike users and user-contract roles, roles are requested without the account id.
            SynchOfflineTable(_ServiceContext.SynchronizationClient.GetRoles(GetLastChangeDate<OfflineRole>()).Result, false);
        }

        private void SyncUserContractRoles()
        {
            SynchOfflineTable(_ServiceContext.SynchronizationClient.GetUserContractRolesByAccountId(AccountId, GetLastChangeDate<OfflineUserContractRole>()).Result, false);

        }

        private void SyncUsers()
        {
            SynchOfflineTable(_ServiceContext.SynchronizationClient.GetUsersByAccountId(AccountId, GetLastChangeDate<OfflineUser>()).Result, false);
        }

        /// <summary>
        /// The theme metadata comes already fetched from the caller, unlike the other sync methods,
        /// which call the client themselves.
        /// </summary>
        private void SyncThemes(ThemeSyncResult themesMeta)
        {
            // Ablegen der Dateimetadaten
            SynchOfflineTable(themesMeta.FileMetas, false);
            // Ablegen der Themenmetadaten
            SynchOfflineTable(themesMeta.Themes, false);
            
        }


        #endregion

    }

}

/*
 * Adds a list of session actions and save logic to the persisted OffSiteDatabaseSession record.
 * Save refreshes the timestamps and runtime descriptions, recomputes the total duration, and
 * writes the row to the contract database before saving the session to file. Closing actions and
 * filling from the database are delegated to SessionHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Common.Objects.Account.Enums;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Library.Language.Objects;
using galvotor.Library.Converters;
using galvotor.Library.Runtime;
using galvotor.OffSite.ServiceLayer.Helpers;

namespace galvotor.OffSite.ServiceLayer.Session
{
    public class DatabaseSession : OffSiteDatabaseSession, IDatabaseSession, IOffSiteDatabaseSession
    {
        private IContractService _contractService;
        private List<ISessionAction> _sessionActions;

	    public DatabaseSession(IContractService contractService)
	    {
			_contractService = contractService;
	    }

		public DatabaseSession(OffSiteDatabaseSession offSiteDatabaseSession, IContractService contractService)
        {
			// Reflection copies every public property of the base record onto this instance, so
			// properties added to OffSiteDatabaseSession are carried over without changing this
			// constructor.
			foreach (var propertyInfo in typeof(OffSiteDatabaseSession).GetProperties())
            {
                propertyInfo.SetValue(this, propertyInfo.GetValue(offSiteDatabaseSession, null), null);
            }

			_contractService = contractService;
        }

		public List<ISessionAction> SessionActions
		{
			get
			{
				// Created lazily, so reads never return null, and assigning null just yields a
				// fresh empty list on the next read.
				if (_sessionActions == null)
				{
					_sessionActions = new List<ISessionAction>();
				}

				return _sessionActions;
			}
			set
			{
				_sessionActions = value;
			}
		}

		public void CloseAction(ref ISessionAction action, SessionActionStateEnum state, ILocalizedString stateDescription)
		{
			SessionHelper.CloseAction(ref action, state, stateDescription);
		}
		
		public void Save()
		{
			LastActiveTime = DateTime.UtcNow;
			LocalTimeStamp = DateTime.UtcNow;
			OsVersion = RuntimeInformationHelper.GetOSDescriptionMax64Char();
			NetFrameworkVersion = RuntimeInformationHelper.GetFrameworkDescriptionMax64Char();

			// Reset and recomputed on each save so repeated saves don't accumulate; for example,
			// ended actions of 2 s and 3 s give 50,000,000 ticks.
			DurationInTicks = 0;
			foreach (ISessionAction sa in SessionActions.Where(sa => sa.EndTime != null))
			{
				var duration = sa.EndTime.Subtract(sa.StartTime);

				DurationInTicks += duration.Ticks;
			}

			_contractService.ContractDatabase.Session().GetTable<OffSiteDatabaseSession>().InsertOrUpdate(this);
			_contractService.SaveDatabaseSessionToFile();
		}

		public void FillFromDatabase()
		{
			SessionHelper.FillDatabaseSessionFromDatabase(this, _contractService);
		}

	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.CodeLists;
using galvotor.Common.Objects.ManagedLists;
using galvotor.Library.Orm.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.ManagedLists
	{
	/// <summary>
	/// Class that implements a service that exports Managed List collections as <see cref="ICodeList"/>.
	/// </summary>
	public class CodeListAdapterForManagedList : ICodeList
		{
		#region Fields
		/// <summary>
		/// Reference to <see cref="IContractService"/>
		/// </summary>
		private IContractService contractService;

		/// <summary>
		/// The type of the list items.
		/// </summary>
		private readonly Type listType;

		/// <summary>
		/// Indicates if results might contain objects of type <see cref="ILockableItem"/> that have <see cref="ILockableItem.IsLocked"/> to true.
		/// </summary>
		private readonly bool allowIsNotMapped;

		/// <summary>
		/// The cache of <see cref="ManagedListItemCodeListObjectAdapter"/>, keyed by their keys.
		/// </summary>
		private Dictionary<string, ICodeListObject> cachedCodeListObjects;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of class <see cref="CodeListAdapterForManagedList"/>.
		/// </summary>
		/// <param name="contractService">The <see cref="IContractService"/> that is needed to fetch the correct data.</param>
		/// <param name="listItemeType">The type of the managed list items to retrieve.</param>
		/// <param name="allowIsNotMapped">Indicates if results might contain objects of type <see cref="ILockableItem"/> that have <see cref="ILockableItem.IsLocked"/> to true.</param>
		public CodeListAdapterForManagedList(IContractService contractService, Type listItemeType, bool allowIsNotMapped)
			{
			this.contractService = contractService;
			this.listType = listItemeType;
			this.allowIsNotMapped = allowIsNotMapped;
			}
		#endregion

		#region Interface members type CodeListAdapterForManagedList
		/// <see cref="ICodeList.ListType"/>
		public Type ListType
			{
			get { return listType; }
			}

		/// <see cref="ICodeList.AllowIsNotMapped"/>
		public bool AllowIsNotMapped
			{
			get { return allowIsNotMapped; }
			}

		/// <see cref="ICodeList.GetValueFromKey"/>
		public object GetValueFromKey(string key)
			{
			ICodeListObject resultObject = null;
			if (key != null)
				{
				// A null key returns null without loading the cache, and an unknown key also
				// returns null.
				this.GetCachedData().TryGetValue(key, out resultObject);
				}
			return resultObject;
			}

		/// <summary>
		/// Gets a local copy of the relevant data from the underlying data storage
		/// </summary>
		private Dictionary<string, ICodeListObject> GetCachedData()
			{
			// The table is read only on the first call; items added, changed or deleted later are
			// not seen by this instance.
			if (this.cachedCodeListObjects == null)
				{
				var dataSet = this.contractService.ContractDatabase.Session().GetTable(this.ListType);
				// Items flagged IsDeleted are left out, so their keys resolve to null.
				// ToDictionary throws when two non-deleted items share an Id, and when an Id is
				// null.
				this.cachedCodeListObjects =
					(from item
						in dataSet.Cast<IManagedListItem>().Where(i => i.IsDeleted == false)
					 select item)
					.ToDictionary(item => item.Id, item => (ICodeListObject)item);
				}
			return this.cachedCodeListObjects;
			}

		/// <see cref="ICodeList.GetValues"/>
		public IEnumerable<ICodeListObject> GetValues()
			{
			// Order follows the dictionary and is not guaranteed to match the stored order.
			return this.GetCachedData().Values;
			}
		#endregion
		}
	}

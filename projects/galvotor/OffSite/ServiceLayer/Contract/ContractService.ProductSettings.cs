/*
 * Reads the off-site configuration data of a contract from its stores. GetConfigurations builds a
 * filtered query over non-deleted configuration trees. GetProductSettings loads the trees for the
 * current contract and product, syncs them into a settings container and caches the result in
 * offSiteSettings, which GetOffSiteSettings reuses on later calls. The mapping, value expression
 * and news queries also skip rows marked deleted.
 */
namespace galvotor.OffSite.ServiceLayer.Contract {
	using System.Collections.Generic;
	using System.Linq;
	using galvotor.Common.Objects.IoC;
	using galvotor.CompanyData.Model;
	using galvotor.Library.ConfigItems.Config;
	using galvotor.OffSite.Objects.CollectorConfiguration;
	using galvotor.OffSite.Objects.OffSite;
	using galvotor.OffSite.Objects.OffSite.Mapping;
	using galvotor.OffSite.ServiceLayer.Base;
	using galvotor.OffSite.ServiceLayer.Helpers;
	using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
	using Objects.Tasks;
	using Library.Generics;
	using Library.Orm.TypeInfo;
	using Storage;
	using Storage.Sqlite;


	public partial class ContractService : BaseService, IContractService {
		public List<OffSiteConfigTree> GetConfigurations(string contractId, string productId = null, string contractProductId = null,
			string parentId = null) {
			OrmTypeEntityPolicy entityPolicy = new OrmTypeEntityPolicy(OrmTypeInfoContainer);
			var childLinkPropInfo =
				ReflectionHelper.GetPropertyInfoFromExpression<OffSiteConfigTree, List<OffSiteConfigItem>>(t =>
					t.OffSiteConfigItems);
			entityPolicy.Include(childLinkPropInfo, false);

			// Deleted trees are always excluded. Each later filter applies only when its argument
			// is non-empty, so with contractId "C1" and the other arguments null, every
			// non-deleted tree of C1 is returned, across all products and parents.
			var configs =
				ContractDatabase.Session(policy:entityPolicy).GetTable<OffSiteConfigTree>().Where(nd => nd.IsDeleted == false);

			if (string.IsNullOrEmpty(productId) == false)
				configs = configs.Where(t => t.ProductId == productId);

			if (string.IsNullOrEmpty(contractId) == false)
				configs = configs.Where(t => t.ContractId == contractId);

			if (string.IsNullOrEmpty(contractProductId) == false)
				configs = configs.Where(t => t.ContractProductId == contractProductId);

			if (string.IsNullOrEmpty(parentId) == false)
				configs = configs.Where(t => t.ParentId == parentId);

			return configs.ToList();
		}


		public void GetProductSettings<T>(ref T settings) where T : IConfigItemContainer {
			var cfgSource = (IConfigItemContainer)settings;

			cfgSource = settings;

			List<OffSiteConfigTree> configs =
				GetConfigurationsByContractAndProductId(ContractId, offlineContractConfig.Contract.ProductId)
					.Where(nd => nd.IsDeleted == false)
					.ToList();

			// The container and the tree list are passed by reference, so the sync may replace
			// either one. The contract-level sync runs only when this call returns true.
			if (OffSiteConfigSync.SyncContainerState(
					this,
					selectedLanguage,
					ref cfgSource,
					ref configs,
					ContractId,
					currentParentBinding: null,
					productId: offlineContractConfig.Contract.ProductId,
					contractProductId: null)) {
				OffSiteConfigSync.SyncContractConfiguration(
					selectedLanguage,
					this,
					cfgSource,
					ContractId,
					null,
					offlineContractConfig.Contract.ProductId);
			}

			// Cast back so the caller's variable receives whatever container the sync produced.
			settings = (T)cfgSource;

			offSiteSettings = settings as OffSiteSettings;

			// The flag becomes true only when the settings are OffSiteSettings and
			// ShouldSerializeEntityInError holds true. A null value or any other settings type
			// sets it to false.
			if (storage != null) {
				storage.SerializeEntityInError =
					offSiteSettings != null && offSiteSettings.ShouldSerializeEntityInError != null &&
					offSiteSettings.ShouldSerializeEntityInError.Value;
			}
		}

		public OffSiteSettings GetOffSiteSettings() {
			OffSiteSettings settings = null;

			// Loading the settings sets offSiteSettings, so only the first call, or a call made
			// after the cache is cleared, reaches the store.
			if (offSiteSettings == null)
				GetProductSettings(ref settings);
			else
				settings = offSiteSettings;

			return settings;
		}

		public IQueryable<OffSiteMapping> GetOfflineMapping(string contractProductId) {
			OrmTypeEntityPolicy entityPolicy = new OrmTypeEntityPolicy(OrmTypeInfoContainer);
			// Each mapping is loaded together with its MappingProcessors.
			entityPolicy.IncludeWith<OffSiteMapping>(m => m.MappingProcessors);

			return storage.Session(policy: entityPolicy).GetTable<OffSiteMapping>()
				.Where(m => m.ContractProductId == contractProductId && m.IsDeleted == false);
		}

		public IQueryable<OffSiteValueExpression> GetOfflineValueExpressions(string contractProductId) {
			OrmTypeEntityPolicy entityPolicy = new OrmTypeEntityPolicy(OrmTypeInfoContainer);

			return storage.Session(policy: entityPolicy).GetTable<OffSiteValueExpression>()
				.Where(m => m.ContractProductId == contractProductId && m.IsDeleted == false);
		}

		public IEnumerable<BaseTask> GetAllTasks() {
			return TaskHelper.GetAllTasks(this);
		}

		public IEnumerable<OffSiteNewsItem> GetNewsItems() {
			// Newest items come first.
			return storage.Session()
				.GetTable<OffSiteNewsItem>()
				.Where(t => t.IsDeleted == false)
				.OrderByDescending(t => t.CreatedOn);
		}
	}
}

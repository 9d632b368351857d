// Stand-in of the vendor's portal: the look-ups its services make in the store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Library.OffSiteEnvironment;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PortalServer.Store
{
    public static class PortalQueries
    {
        static readonly JsonSerializer Json = JsonSerializer.Create(PortalStore.JsonSettings);

        public static AccountRecord Account(this PortalState s, Guid accountId)
        {
            return s.Accounts.FirstOrDefault(a => a.Account.Id == accountId);
        }

        public static ContractRecord Contract(this PortalState s, Guid contractId)
        {
            return s.Contracts.FirstOrDefault(c => c.Contract.Id == contractId);
        }

        public static IEnumerable<ContractRecord> ContractsOf(this PortalState s, Guid accountId)
        {
            return s.Contracts.Where(c => c.AccountId == accountId);
        }

        /// <summary>The roles of the users on the contracts of an account.</summary>
        public static IEnumerable<galvotor.Library.WcfClientManager.SynchronizationService.OfflineUserContractRole> UserContractRolesOf(this PortalState s, Guid accountId)
        {
            var contractIds = new HashSet<string>(s.ContractsOf(accountId).Select(c => c.Contract.Id.ToString()));
            return s.UserContractRoles.Where(r => contractIds.Contains(r.ContractId));
        }

        public static bool HasRoleOn(this PortalState s, Guid userId, Guid contractId)
        {
            return s.UserContractRoles.Any(r => r.UserId == userId && !r.IsDeleted && r.ContractId == contractId.ToString());
        }

        public static ProductRecord Product(this PortalState s, string name)
        {
            return s.Products.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The newest build of a product served on the branch (a build that names no branch
        /// is served on every branch).</summary>
        public static BuildRecord LatestBuild(this ProductRecord product, EnvironmentEnum branch)
        {
            return product.Builds.Where(b => b.Branches.Count == 0 || b.Branches.Contains(branch)).OrderByDescending(b => b.Version).FirstOrDefault();
        }

        /// <summary>Stores the records a client uploaded to a contract (by Id, replacing the held one),
        /// giving each the server time stamp of now as ServerTimeStamp and LocalTimeStamp, so the client
        /// reads them as synchronized when they come back.</summary>
        public static void Upload<T>(this PortalStore store, Guid contractId, IEnumerable<T> records)
        {
            foreach (T record in records ?? Enumerable.Empty<T>())
            {
                DateTimeOffset stamp = store.Stamp();
                foreach (string name in new[] { "ServerTimeStamp", "LocalTimeStamp" })
                {
                    typeof(T).GetProperty(name)?.SetValue(record, stamp);
                }
                string id = Convert.ToString(typeof(T).GetProperty("Id").GetValue(record));
                store.State.ContractData.RemoveAll(r => r.ContractId == contractId && r.Type == typeof(T).Name && r.Id == id);
                store.State.ContractData.Add(new ContractDataRecord { ContractId = contractId, Type = typeof(T).Name, Id = id, ServerTimeStamp = stamp, Item = JObject.FromObject(record, Json) });
            }
        }

        /// <summary>The records of a contract of type T changed after the time stamp.</summary>
        public static T[] Since<T>(this PortalState s, Guid contractId, DateTimeOffset? since)
        {
            return s.ContractData
                .Where(r => r.ContractId == contractId && r.Type == typeof(T).Name && (!since.HasValue || r.ServerTimeStamp > since.Value))
                .Select(r => r.Item.ToObject<T>(Json))
                .ToArray();
        }
    }
}

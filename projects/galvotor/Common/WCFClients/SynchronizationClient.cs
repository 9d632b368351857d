/*
 * Wraps a remote synchronization service so offline code can fetch accounts, contracts, contract
 * products, companies, roles, users, user contract roles, themes and contract versions, and can
 * send product versions, database ids and private key hashes. Each service call gets the shared
 * proxy through Connection(), which builds it once from the constructor's settings and keeps it in
 * _connection. The call then uses one operation on InnerChannel, closes the proxy, and throws if
 * the service reported failure. Successful results are copied from the service's generated types
 * into local offline types, field by field or by a JSON serialize-then-deserialize round trip.
 * They are returned in CommunicationSynchronisationResultWrapper, often with the server's count
 * and maximum timestamp. A missing timestamp is replaced by one fixed early UTC value, and several
 * calls also send the branch read from the version file next to the executing assembly.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.Communication.Theme;
using galvotor.Library.Converters;
using galvotor.Library.WcfClientManager;
using SynchronizationService = galvotor.Library.WcfClientManager.SynchronizationService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.WCFClients
{
    using OfflineAccount = galvotor.Common.Objects.Account.OfflineAccount;

    /// <summary>
    /// Every method in an instance shares the single proxy held in _connection, with no locking,
    /// and each service method closes that proxy right after its one request.
    /// </summary>
    public class SynchronizationClient
    {
        #region fields

        /// <summary>
        /// Endpoint settings from the constructor, read only when Connection() first builds the
        /// proxy; nothing changes them afterwards.
        /// </summary>
        private string _portalApiLocation;
        private string _portalApiPort;
        private string _portalApiBinding;
        /// <summary>
        /// Built on first use by Connection() and never set back to null, so every later call,
        /// including calls after Close(), receives this same instance.
        /// </summary>
        private ProxyBase<SynchronizationService.ISynchronizationService> _connection;
        /// <summary>
        /// Passed to ProxyManager as its first argument when the proxy is built; it defaults to
        /// true both here and in the constructor.
        /// </summary>
        private bool _useCachedProxy = true;

        #endregion fields

        #region constructor
        /// <summary>
        /// SynchronizationClient
        /// </summary>
        /// <param name="useCachedProxy">Use a cached proxy</param>
        /// <param name="portalApiLocation">Location</param>
        /// <param name="portalApiPort">Port</param>
        /// <param name="portalApiBinding">Binding</param>
        public SynchronizationClient(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            // Only stores the settings; no proxy exists until the first service call reaches
            // Connection().
            this._portalApiLocation = portalApiLocation;
            this._portalApiPort = portalApiPort;
            this._portalApiBinding = portalApiBinding;
            this._useCachedProxy = useCachedProxy;
        }

        #endregion constructor

        #region private methods

        /// <summary>
        /// Method to get a portalAPI proxy. NOTE: Too many proxy connections can cause problems.
        /// Always make sure to dispose what you are using, even if there is an error while using.
        /// </summary>
        /// <returns></returns>
        private ProxyBase<SynchronizationService.ISynchronizationService> Connection()
        {

            // A proxy is created only when the field is null; an existing one is returned as it
            // is, whether open or already closed.
            if (this._connection == null)
            {
                this._connection = ProxyManager.GetSynchronizationService(_useCachedProxy, _portalApiLocation, _portalApiPort, _portalApiBinding);
            }

            return this._connection;
        }

        #endregion private methods

        #region public methods

        /// <summary>
        /// Close The Connection
        /// </summary>
        public void Close()
        {
            // Reading the field directly, rather than calling Connection(), avoids building a new
            // proxy just to close it when no service call has been made yet.
            if (_connection != null)
            {
                // The null case is excluded above, so Connection() returns the existing proxy here
                // instead of creating one.
                Connection().Close();
            }
        }

        /// <summary>
        /// Local result shape for UpdateContractProducts, filled from the service type of the same
        /// name in the response.
        /// </summary>
        public class ProductSynchronisationForContract
        {
            /// <summary>
            /// Both lists start empty, so UpdateContractProducts can call Add on them without null
            /// checks; the public setters can replace them, including with null.
            /// </summary>
            List<OfflineContractProduct> _offlineContractProducts = new List<OfflineContractProduct>();

            public List<OfflineContractProduct> OfflineContractProducts
            {
                get { return _offlineContractProducts; }
                set { _offlineContractProducts = value; }
            }

            List<OfflineProductVersion> _offlineproductVersion = new List<OfflineProductVersion>();

            public List<OfflineProductVersion> OfflineProductVersion
            {
                get { return _offlineproductVersion; }
                set { _offlineproductVersion = value; }
            }

        }

        /// <summary>
        /// form UpdateContractProducts
        /// </summary>
        /// <param name="contractId">ContractId</param>
        /// /// <param name="timeStamp">TimeStamp</param>
        /// /// <param name="offlineProductVersions">OfflineProductVersions</param>
        public CommunicationSynchronisationResultWrapper<ProductSynchronisationForContract> UpdateContractProducts(
            string contractId, DateTimeOffset? timeStamp, List<OfflineProductVersion> offlineProductVersions)
        {
            var resultWrapper = new CommunicationSynchronisationResultWrapper<ProductSynchronisationForContract>();

            // A null timeStamp sends this fixed early UTC value, while a given timeStamp replaces
            // it unchanged; for example, GetRoles(null) sends this constant and GetRoles(t) sends
            // t. The same default appears in every method that takes a timestamp.
            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            // Reads version info from the directory of the executing assembly and sends only its
            // Branch with the request. UpdateContractProducts, GetAccountByAccountId,
            // GetContractsToDeleteByAccountId, GetContractsByAccountId, SetDatabaseId and
            // SetPrivateKeyHash all read it the same way.
            var localVersion =
                galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(
                    galvotor.Library.Assemblies.AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            //Declare each object and list for input
            SynchronizationService.ProductSynchronisationForContract offlineProductSync = new SynchronizationService.ProductSynchronisationForContract();

            // Request input in the service's own product version type, built from the caller's
            // local items.
            List<SynchronizationService.OfflineProductVersion> offlineProductVersionInput =
                new List<SynchronizationService.OfflineProductVersion>();

            // A null offlineProductVersions throws NullReferenceException here; an empty list
            // sends an empty array.
            foreach (var item in offlineProductVersions)
            {
                // Serializing the local object and deserializing the text as the service type
                // copies values by matching JSON property names, so no field-by-field mapping is
                // needed.
                var productVersion = JsonConverter.DeserializeObject<SynchronizationService.OfflineProductVersion>(JsonConverter.SerializeObject(item));

                offlineProductVersionInput.Add(productVersion);
            }
            // The service contract takes an array, so the list is converted just before the
            // request.
            offlineProductSync.OfflineProductVersion = offlineProductVersionInput.ToArray();

            // Connection() is evaluated before the arguments, so a malformed contractId makes
            // Guid.Parse throw FormatException after the proxy exists but before the request is
            // sent.
            var resultJsonWrapper = Connection().InnerChannel.UpdateContractProducts(Guid.Parse(contractId), _timeStamp, localVersion.Branch, offlineProductSync);

            // Close Client
            Connection().Close();

            // The proxy is already closed here, so a reported failure leaves no open connection;
            // if ErrorList holds two messages, only the first becomes the exception message.
            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }

            // Each returned contract product and product version goes back through the same JSON
            // round trip into the matching list of the wrapper's Result.
            foreach (var result in resultJsonWrapper.Result.OfflineContractProducts)
            {
                var returnOfflineContractProduct = JsonConverter.DeserializeObject<OfflineContractProduct>(JsonConverter.SerializeObject(result));
                resultWrapper.Result.OfflineContractProducts.Add(returnOfflineContractProduct);
            }
            foreach (var result in resultJsonWrapper.Result.OfflineProductVersion)
            {
                var returnProductVersion = JsonConverter.DeserializeObject<OfflineProductVersion>(JsonConverter.SerializeObject(result));
                resultWrapper.Result.OfflineProductVersion.Add(returnProductVersion);
            }

            return resultWrapper;
        }

        /// <summary>
        /// From  GetAccountByAccountId
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// <param name="timeStamp">TimeStamp</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineAccount>> GetAccountByAccountId(string accountId, DateTimeOffset? timeStamp)
        {
            OfflineAccount offlineAccount;
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineAccount>>();
            // Result is set to an empty list here, so a successful call that returns no accounts
            // gives an empty list rather than null.
            resultWrapper.Result = new List<OfflineAccount>();

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }
            var localVersion =
                galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(
                    galvotor.Library.Assemblies.AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            var result = Connection().InnerChannel.GetAccountByAccountId(Guid.Parse(accountId), _timeStamp, localVersion.Branch);

            // Closed right after the request and before the success check, in the same order as
            // the other service methods.
            Connection().Close();


            if (!result.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(result.ErrorList[0]);
            }

            // A fresh OfflineAccount is built for each server item; the one variable declared
            // above is reused only as a holder inside the loop.
            foreach (var item in result.Result)
            {
                offlineAccount = new OfflineAccount();
                offlineAccount.Id = item.Id.ToString();
                offlineAccount.MinimalVersion = item.MinimalVersion;
                // LastOnline is stamped with the current UTC time at the moment of mapping rather
                // than taken from the server, while ServerTimeStamp comes from the server's
                // LastModifiedOn.
                offlineAccount.LastOnline = DateTime.UtcNow;
                offlineAccount.Name = item.Name;
                offlineAccount.ServerTimeStamp = item.LastModifiedOn;
                offlineAccount.IsDeleted = item.IsDeleted;

                resultWrapper.Result.Add(offlineAccount);
            }

            // The server's count and maximum timestamp pass through unchanged next to the mapped
            // list.
            resultWrapper.ServerSideCount = result.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = result.ServerSideMaxTimeStamp;

            return resultWrapper;
        }

        /// <summary>
        /// From UploadRecord for Offline Contract Products
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// <param name="source">Records</param>
        public void UploadRecords<T>(string accountId, List<T> source)
        {

            // T must be exactly OfflineContractProduct; any other type throws before source is
            // examined, even when source is null or empty.
            Type type = typeof(T);
            if (type == typeof(OfflineContractProduct))
            {
                // A null or empty source does nothing and returns without touching the proxy.
                if (source != null && source.Count() > 0)
                {
                    var ofps = new SynchronizationService.OfflineContractProduct[source.Count()];

                    for (int i = 0; i < source.Count(); i++)
                    {
                        // Each element is converted by the JSON round trip into the service's
                        // OfflineContractProduct and stored at the same index of ofps.
                        var ofp = JsonConverter.DeserializeObject<SynchronizationService.OfflineContractProduct>(JsonConverter.SerializeObject(source[i]));
                        ofps[i] = ofp;
                    }
                }
            }
            else
            {
                // The message carries the assembly-qualified name of T, so the rejected type can
                // be identified.
                throw new Exception("You give an object in whic does not implement in this function." + type.AssemblyQualifiedName);
            }

        }

        /// <summary>
        /// GetContractProductsByContractId
        /// </summary>
        /// /// <param name="contractId">ContractId</param>
        /// <param name="timeStamp">TimeStamp</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineContractProduct>> GetContractProductsByContractId(string contractId, DateTimeOffset? timeStamp)
        {
            OfflineContractProduct contractProducts;

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            // Only the parsed contract id and timestamp are sent; unlike UpdateContractProducts,
            // no branch goes with this request.
            var resultJsonWrapper = Connection().InnerChannel.GetContractProductsByContractId(Guid.Parse(contractId), _timeStamp);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineContractProduct>>();

            foreach (var item in resultJsonWrapper.Result)
            {
                contractProducts = new OfflineContractProduct();
                // Guid ids are stored as strings through ToString(), which gives the standard
                // hyphenated lowercase form.
                contractProducts.Id = item.Id.ToString();
                contractProducts.ContractId = item.ContractId.ToString();
                contractProducts.ProductId = item.ProductId.ToString();
                contractProducts.Description = item.Description;
                contractProducts.SortOrder = item.SortOrder;
                contractProducts.ServerTimeStamp = item.ServerTimeStamp;
                // LocalTimeStamp is given the server's timestamp, so a freshly downloaded product
                // starts with both timestamps equal.
                contractProducts.LocalTimeStamp = item.ServerTimeStamp;
                contractProducts.IsDeleted = item.IsDeleted;
                resultWrapper.Result.Add(contractProducts);
            }

            // Count and maximum timestamp come from the service response, not from the number of
            // mapped items.
            resultWrapper.ServerSideCount = resultJsonWrapper.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = resultJsonWrapper.ServerSideMaxTimeStamp;
            return resultWrapper;
        }


        /// <summary>
        /// GetContractsToDeleteByAccountId
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// /// <param name="currentContractIds">ContractIds</param>
        public CommunicationSynchronisationResultWrapper<List<Guid>> GetContractsToDeleteByAccountId(string accountId, List<Guid> currentContractIds)
        {
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<Guid>>();

            var localVersion =
                galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(
                    galvotor.Library.Assemblies.AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            // The caller's current contract ids go out as an array together with the branch; a
            // null currentContractIds throws before the request.
            var resultJsonWrapper = Connection().InnerChannel.GetContractsToDeleteByAccountId(Guid.Parse(accountId), currentContractIds.ToArray(), localVersion.Branch);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }
            // Only Result is filled, from the returned Guid array; ServerSideCount and
            // ServerSideMaxTimeStamp keep the wrapper's defaults for this call.
            resultWrapper.Result = resultJsonWrapper.Result.ToList();
            return resultWrapper;
        }

        /// <summary>
        /// GetContractsByAccountId
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// <param name="timeStamp">TimeStamp</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineContract>> GetContractsByAccountId(string accountId, DateTimeOffset? timeStamp)
        {
            OfflineContract offlineContract;

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            var localVersion =
                galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(
                    galvotor.Library.Assemblies.AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            // Sends the parsed account id, the timestamp and the local branch.
            var resultJsonWrapper = Connection().InnerChannel.GetContractsByAccountId(Guid.Parse(accountId), _timeStamp, localVersion.Branch);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }

            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineContract>>();
            // Each contract is rebuilt field by field; most values, including PrivateKeyHash and
            // the corporate rating fields, are copied as received, and only Id goes through
            // ToString().
            foreach (var item in resultJsonWrapper.Result)
            {
                offlineContract = new OfflineContract();
                offlineContract.Id = item.Id.ToString();
                offlineContract.ContractNumber = item.ContractNumber;
                offlineContract.Description = item.Description;
                offlineContract.ProductId = item.ProductId;
                offlineContract.StartDate = item.StartDate;
                offlineContract.EndDate = item.EndDate;
                offlineContract.IsDeleted = item.IsDeleted;
                offlineContract.Version = item.Version;
                offlineContract.ContractOwnerId = item.ContractOwnerId;
                offlineContract.PartnerId = item.PartnerId;
                offlineContract.DatabaseId = item.DatabaseId;
                offlineContract.PrivateKeyHash = item.PrivateKeyHash;
                offlineContract.IsDisabled = item.IsDisabled;
                offlineContract.IsCorporateRatingEnabled = item.IsCorporateRatingEnabled;
                offlineContract.CorporateRatingRelatedCompanyIds = item.CorporateRatingRelatedCompanyIds;
                offlineContract.ToMigrate = item.ToMigrate;
                offlineContract.MigratedOn = item.MigratedOn;

                // The service enum is mapped value by value to the local PlatformEnum. Any value
                // other than the three listed throws, which abandons the whole result, including
                // contracts already added to the wrapper.
                switch (item.Platform)
                {
                    case SynchronizationService.PlatformEnum.Development:
                        offlineContract.Platform = PlatformEnum.Development;
                        break;

                    case SynchronizationService.PlatformEnum.Stable:
                        offlineContract.Platform = PlatformEnum.Stable;
                        break;

                    case SynchronizationService.PlatformEnum.Release:
                        offlineContract.Platform = PlatformEnum.Release;
                        break;

                    default:
                        throw new Exception("Error during send Balance Url to Database.");
                }

                offlineContract.ServerTimeStamp = item.ServerTimeStamp;
                resultWrapper.Result.Add(offlineContract);
            }

            resultWrapper.ServerSideCount = resultJsonWrapper.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = resultJsonWrapper.ServerSideMaxTimeStamp;

            return resultWrapper;
        }

        /// <summary>
        /// GetCompaniesByAccountId
        /// </summary>
        /// /// <param name="accountId">AccountId</param>
        /// <param name="timeStamp">TimeStamp</param>
        /// /// <param name="timeStampExtra1">TimeStampExtra1</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineCompany>> GetCompaniesByAccountId(string accountId, DateTimeOffset? timeStamp, DateTimeOffset? timeStampExtra1)
        {
            OfflineCompany offlineCompany;
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineCompany>>();

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);
            // The second timestamp gets the same fixed default on its own, so either argument can
            // be null without affecting the other.
            DateTimeOffset _timeStampExtra1 = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }
            if (timeStampExtra1.HasValue)
            {
                _timeStampExtra1 = timeStampExtra1.Value;
            }

            // Both timestamps are sent, with no branch.
            var resultJsonWrapper = Connection().InnerChannel.GetCompaniesByAccountId(Guid.Parse(accountId), _timeStamp, _timeStampExtra1);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }
            foreach (var item in resultJsonWrapper.Result)
            {
                offlineCompany = new OfflineCompany();
                offlineCompany.Id = item.Id.ToString();
                offlineCompany.IsDeleted = item.IsDeleted;
                offlineCompany.ServerTimeStamp = item.ServerTimeStamp;
                // The BUSA address fields and the partner contact fields are copied one to one
                // with the same names on both sides.
                offlineCompany.BUSAAddressLine1 = item.BUSAAddressLine1;
                offlineCompany.BUSAAddressLine2 = item.BUSAAddressLine2;
                offlineCompany.BUSAAddressLine3 = item.BUSAAddressLine3;
                offlineCompany.BUSACity = item.BUSACity;
                offlineCompany.BUSACountryName = item.BUSACountryName;
                offlineCompany.BUSAHouseNumber = item.BUSAHouseNumber;
                offlineCompany.BUSAHouseNumberExtension = item.BUSAHouseNumberExtension;
                offlineCompany.BUSAPostalCode = item.BUSAPostalCode;
                offlineCompany.BUSARegion = item.BUSARegion;
                offlineCompany.BUSAStreet = item.BUSAStreet;
                offlineCompany.CountryName = item.CountryName;
                offlineCompany.DisplayName = item.DisplayName;
                offlineCompany.Name = item.Name;
                offlineCompany.PartnerSupportEmail = item.PartnerSupportEmail;
                offlineCompany.PartnerReportingEmail = item.PartnerReportingEmail;
                offlineCompany.PartnerSupportTelephone = item.PartnerSupportTelephone;
                offlineCompany.TradeRegisterIdentifier = item.TradeRegisterIdentifier;
                offlineCompany.VatIdentifier = item.VatIdentifier;
                resultWrapper.Result.Add(offlineCompany);
            }
            resultWrapper.ServerSideCount = resultJsonWrapper.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = resultJsonWrapper.ServerSideMaxTimeStamp;
            // Only this method in the class returns a second maximum timestamp, matching the
            // timeStampExtra1 argument it takes.
            resultWrapper.ServerSideMaxTimeStampExtra1 = resultJsonWrapper.ServerSideMaxTimeStampExtra1;
            return resultWrapper;
        }

        /// <summary>
        /// GetRoles
        /// </summary>
        /// /// <param name="timeStamp">timeStamp</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineRole>> GetRoles(DateTimeOffset? timeStamp)
        {
            OfflineRole offlineRole;
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineRole>>();

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            // No id is passed; the request carries only the timestamp.
            var resultJsonWrapper = Connection().InnerChannel.GetRoles(_timeStamp);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }
            foreach (var item in resultJsonWrapper.Result)
            {
                // Each role keeps only Id, Name and ServerTimeStamp.
                offlineRole = new OfflineRole();
                offlineRole.Id = item.Id.ToString();
                offlineRole.Name = item.Name;
                offlineRole.ServerTimeStamp = item.ServerTimeStamp;
                resultWrapper.Result.Add(offlineRole);
            }
            resultWrapper.ServerSideCount = resultJsonWrapper.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = resultJsonWrapper.ServerSideMaxTimeStamp;
            return resultWrapper;
        }

        /// <summary>
        /// From  SetDatabaseId
        /// </summary>
        /// <param name="contractId">ContractId</param>
        /// <param name="databaseId">DatabaseId</param>
        /// <param name="databaseIdPath">Database Id Path</param>
        public CommunicationSynchronisationResultWrapper<Guid?> SetDatabaseId(string contractId, string databaseId, string databaseIdPath)
        {
            var resultWrapper = new CommunicationSynchronisationResultWrapper<Guid?>();

            var localVersion =
                galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(
                    galvotor.Library.Assemblies.AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            // Both contractId and databaseId must parse as Guids before the request is sent;
            // databaseIdPath and the branch are passed as given.
            var result = Connection().InnerChannel.SetDatabaseId(
                Guid.Parse(contractId),
                Guid.Parse(databaseId),
                databaseIdPath, localVersion.Branch);

            // Close Client
            Connection().Close();

            if (!result.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(result.ErrorList[0]);
            }

            // The service's nullable Guid is returned unchanged, so a successful call can still
            // give a null Result.
            resultWrapper.Result = result.Result;

            return resultWrapper;
        }

        /// <summary>
        /// GetUserContractRolesByAccountId
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// <param name="timeStamp">TimeStamp</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineUserContractRole>> GetUserContractRolesByAccountId(string accountId, DateTimeOffset? timeStamp)
        {
            OfflineUserContractRole offlineUserContractRole;
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineUserContractRole>>();

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            // Sends the parsed account id and timestamp, with no branch.
            var resultJsonWrapper = Connection().InnerChannel.GetUserContractRolesByAccountId(Guid.Parse(accountId), _timeStamp);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }
            foreach (var item in resultJsonWrapper.Result)
            {
                offlineUserContractRole = new OfflineUserContractRole();
                offlineUserContractRole.Id = item.Id.ToString();
                offlineUserContractRole.UserId = item.UserId.ToString();
                // ContractId is assigned directly, while UserId and RoleId go through ToString().
                offlineUserContractRole.ContractId = item.ContractId;
                offlineUserContractRole.RoleId = item.RoleId.ToString();
                offlineUserContractRole.ServerTimeStamp = item.ServerTimeStamp;
                offlineUserContractRole.IsDeleted = item.IsDeleted;
                resultWrapper.Result.Add(offlineUserContractRole);
            }
            resultWrapper.ServerSideCount = resultJsonWrapper.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = resultJsonWrapper.ServerSideMaxTimeStamp;
            return resultWrapper;
        }

        /// <summary>
        /// From GetUsersByAccountId
        /// </summary>
        /// <param name="accountId">AccountId</param>
        /// <param name="timeStamp">TimeStamp</param>
        public CommunicationSynchronisationResultWrapper<List<OfflineUser>> GetUsersByAccountId(string accountId, DateTimeOffset? timeStamp)
        {
            OfflineUser offlineUser;
            var resultWrapper = new CommunicationSynchronisationResultWrapper<List<OfflineUser>>();

            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);

            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            var resultJsonWrapper = Connection().InnerChannel.GetUsersByAccountId(Guid.Parse(accountId), _timeStamp);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }
            foreach (var item in resultJsonWrapper.Result)
            {
                offlineUser = new OfflineUser();
                offlineUser.Id = item.Id.ToString();
                offlineUser.Name = item.Name;
                offlineUser.FullName = item.FullName;
                // A null or empty hash from the server leaves PasswordHash at the new object's
                // initial value instead of overwriting it.
                if (!string.IsNullOrEmpty(item.PasswordHash))
                {
                    offlineUser.PasswordHash = item.PasswordHash;
                }
                offlineUser.ServerTimeStamp = item.ServerTimeStamp;
                resultWrapper.Result.Add(offlineUser);
            }
            resultWrapper.ServerSideCount = resultJsonWrapper.ServerSideCount;
            resultWrapper.ServerSideMaxTimeStamp = resultJsonWrapper.ServerSideMaxTimeStamp;
            return resultWrapper;
        }

        /// <summary>
        /// Get GetDefaultTheme
        /// </summary>
        /// /// <param name="themeId">ThemeId</param>
        /// <param name="timeStamp">TimeStamp</param>
        public CommunicationSynchronisationResultWrapper<ThemeSyncResult> GetDefaultTheme(Guid themeId, DateTimeOffset? timeStamp)
        {
            DateTimeOffset _timeStamp = new DateTimeOffset(2000, 01, 01, 01, 01, 01, TimeSpan.Zero);
            if (timeStamp.HasValue)
            {
                _timeStamp = timeStamp.Value;
            }

            // themeId is already a Guid, so unlike the string-id methods nothing is parsed before
            // the request.
            var result = Connection().InnerChannel.GetDefaultTheme(themeId, _timeStamp);

            Connection().Close();

            // The success check and the mapping happen in GetThemeResult, after the proxy has been
            // closed.
            return GetThemeResult(result);
        }

        /// <summary>
        /// Get GetAllContractVersionsBasedOnUserIds
        /// </summary>
        /// <param name="userIds">UserIds</param>
        public CommunicationSynchronisationResultWrapper<List<long>> GetAllContractVersionsBasedOnUserIds(List<Guid> userIds)
        {
            // A null userIds throws before the request; an empty list sends an empty array.
            var result = Connection().InnerChannel.GetAllContractVersionsBasedOnUserIds(userIds.ToArray());

            Connection().Close();

            var wrapper = new CommunicationSynchronisationResultWrapper<List<long>>();

            if (!result.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(result.ErrorList[0]);
            }
            // Only Result is set, from the returned array of longs.
            wrapper.Result = result.Result.ToList();

            return wrapper;
        }

        /// <summary>
        /// Used by GetDefaultTheme: it throws with the first error on failure, and otherwise copies
        /// themes and theme file metadata into the local types.
        /// </summary>
        private static CommunicationSynchronisationResultWrapper<ThemeSyncResult> GetThemeResult(SynchronizationService.CommunicationSynchronisationResultWrapperOfThemeSyncResult93HfOF9d result)
        {
            var wrapper = new CommunicationSynchronisationResultWrapper<ThemeSyncResult>();

            if (!result.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(result.ErrorList[0]);
            }

            var r = wrapper.Result;
            //Themes
            var themes = result.Result.Themes;
            // When the server's Themes is null, r.Themes becomes null rather than an empty list;
            // FileMetas below behaves the same way.
            r.Themes = themes?.Select(e => new OfflineTheme()
            {
                Id = e.Id.ToString(),
                ServerTimeStamp = e.ServerTimeStamp,
                Name = e.Name,
                AdditionalSettings = e.AdditionalSettings,
                Content = e.Content,
                SmallLogoFileId = e.SmallLogoFileId
            }).ToList();

            //FileMetastore
            var metaFiles = result.Result.FileMetas;
            // Guid and ThemeId are stored as strings, and ThemeFileType is translated by
            // CommonConverter instead of being copied.
            r.FileMetas = metaFiles?.Select(e => new OfflineThemeFile()
            {
                Guid = e.Guid.ToString(),
                LocalFileName = e.LocalFileName,
                LocalFilePath = e.LocalFilePath,
                ServerTimeStamp = e.ServerTimeStamp,
                ContentType = e.ContentType,
                ThemeFileType = new CommonConverter().ConvertThemeFileType(e.ThemeFileType),
                ThemeId = e.ThemeId.ToString()
            }).ToList();

            // Only the maximum timestamp is copied; ServerSideCount is not set for theme results.
            wrapper.ServerSideMaxTimeStamp = result.ServerSideMaxTimeStamp;

            return wrapper;
        }

        /// <summary>
        /// Sends the hash with the parsed contract id and the local branch, then returns the
        /// service's string result after closing the proxy and checking for success.
        /// </summary>
        public CommunicationSynchronisationResultWrapper<string> SetPrivateKeyHash(string contractId, string privateKeyHash)
        {
            var resultWrapper = new CommunicationSynchronisationResultWrapper<string>();

            var localVersion =
                galvotor.Library.OffSiteEnvironment.VersionFile.GetVersionInfoFromDirectory(
                    galvotor.Library.Assemblies.AssemblyFunctions.GetExecutingAssemblyLocation().Directory);

            var resultJsonWrapper = Connection().InnerChannel.SetPrivateKeyHash(Guid.Parse(contractId), privateKeyHash, localVersion.Branch);

            // Close Client
            Connection().Close();

            if (!resultJsonWrapper.IsSuccessful)
            {
                // If any error Show Exception;
                throw new Exception(resultJsonWrapper.ErrorList[0]);
            }

            resultWrapper.Result = resultJsonWrapper.Result;
            return resultWrapper;
        }
        #endregion public methods
    }
}

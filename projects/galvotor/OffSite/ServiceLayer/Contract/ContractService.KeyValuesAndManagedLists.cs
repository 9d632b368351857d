/*
 * Handles three jobs: it stores values as JSON under string keys, writes managed-list items into
 * typed tables, and pulls news items and custom type and field definitions from the
 * synchronization client. Key-value reads go through ContractDatabase, while writes go through
 * storage. Managed lists can be cleared first; then each incoming item is rebuilt by
 * CreateManagedListItem and either deleted or upserted by its IsDeleted flag. Both sync methods
 * send the newest ServerTimeStamp held locally to the client and pass what comes back to
 * SaveEntities.
 */
using galvotor.OffSite.Objects.ActionDataClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.ManagedLists;
using galvotor.Common.ServiceLayer;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.Tools;
using galvotor.Library;
using galvotor.Library.Attributes;
using galvotor.Library.Converters;
using galvotor.Library.SynchronizationObjects;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.ContextInterfaces;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Storage;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService
    {
        /// <summary>
        /// Looks up the row by exact key and deserializes its JSON Value into T.
        /// </summary>
        public bool TryGetKeyValuePairValue<T>(string key, out T value)
        {
            var kp = ContractDatabase.Session().GetTable<OffSiteKeyValuePair>().Where(a => a.Id == key).FirstOrDefault();
            //deserialize value to type T and return

            if (kp?.Value != null)
            {
                value = JsonConverter.DeserializeObject<T>(kp.Value);
            }
            else
            {
                // A missing row and a row with a null Value both end here, so the out value is
                // default(T), for example 0 for int or null for a class.
                value = default(T);
            }

            // Only the return value tells a missing key apart from a stored value that equals the
            // default, since a stored 0 is serialized as non-null JSON and returns true.
            return kp != null && kp.Value != null;
        }

        /// <summary>
        /// Upserts by key, so a second save with the same key replaces the first value.
        /// </summary>
        public void SaveKeyValuePairValue<T>(string key, T value)
        {
            var kp = new OffSiteKeyValuePair
            {
                Id = key,
                Value = JsonConverter.SerializeObject(value)
            };

            storage.Session().GetTable<OffSiteKeyValuePair>().InsertOrUpdate(kp);
        }

        /// <summary>
        /// The result is true whenever data has at least one item, whether those items were
        /// inserted or deleted, and false for an empty list.
        /// </summary>
        bool SaveManagedList(Type type, List<OffSiteManagedListItem> data, bool deleteAll)
        {
            bool recordsInserted = false;
            // The check uses the fixed type OffSiteManagedListItem, not the type parameter.
            if (CommunicationTypeHelper.TryGetCommunicationTypeFromType(typeof(OffSiteManagedListItem)) != null)
            {
                InsertIntoCommunicationLog(data, false);
            }

            // First delete all existing records
            if (deleteAll)
            {
                // Empties the whole table for type, so that after the loop below the table holds
                // only what data carries.
                var tableAll = storage.Session().GetTable(type);
                foreach (var item in tableAll)
                {
                    tableAll.Delete(item);
                }
            }

            foreach (var item in data)
            {
                recordsInserted = true;
                // Items flagged IsDeleted still get an entity built, because Delete needs it to
                // find the row by Id.
                var itm = CreateManagedListItem(type, item);

                if (item.IsDeleted)
                {
                    // remove record
                    storage.Session().GetTable(type).Delete(itm);
                }
                else
                {
                    storage.Session().GetTable(type).InsertOrUpdate(itm);
                }
            }

            return recordsInserted;
        }

        /// <summary>
        /// When Content is null, an empty instance is made through the parameterless constructor.
        /// Otherwise Content is deserialized as JSON into type. type must implement
        /// IManagedListItem, or the cast throws.
        /// </summary>
        IManagedListItem CreateManagedListItem(Type type, OffSiteManagedListItem item)
        {
            IManagedListItem itm;

            if (item.Content == null)
            {
                itm = (IManagedListItem)Activator.CreateInstance(type);
            }
            else
            {
                itm = (IManagedListItem)JsonConverter.DeserializeObject(item.Content, type);
            }

            // Id, IsDeleted and ServerTimeStamp come from the wrapper and overwrite any values
            // that Content held.
            itm.Id = item.Id;
            itm.IsDeleted = item.IsDeleted;

            itm.ServerTimeStamp = item.ServerTimeStamp;

            return itm;
        }

        void SynchronizeNewsItems()
        {
            // This is the fallback start point when no news items are stored yet.
            DateTimeOffset ts = new DateTimeOffset(2000, 1, 1, 1, 1, 1, new TimeSpan(0));
            if (ContractDatabase.Session().GetTable<OffSiteNewsItem>().Count() > 0)
            {
                ts = ContractDatabase.Session().GetTable<OffSiteNewsItem>().Max(a => a.ServerTimeStamp);
                // The newest local ServerTimeStamp is converted to UTC before it is sent.
                ts = ts.ToUniversalTime();
            }

            // .Result blocks until the client call completes.
            SaveEntities(_ServiceContext.OffSiteSynchronizationClient.SynchronizeOffsiteNewsItems(ContractId, ts).Result);
        }

        void SynchronizeCustomTypeAndFieldDefinitions()
        {
            var res = new CustomTypeAndFieldDefinitionWrapper();

            // ts ends as the largest ServerTimeStamp over the four tables. For example, if the
            // newest type is at T1 and the newest field is at a later T2, then ts is T2. This
            // value is not converted to UTC.
            var ts = new DateTimeOffset(2000, 1, 1, 1, 1, 1, new TimeSpan(0));
            if (ContractDatabase.Session().GetTable<OffSiteCustomTypeDefinition>().Any())
            {
                var tsm = ContractDatabase.Session().GetTable<OffSiteCustomTypeDefinition>().Max(a => a.ServerTimeStamp);
                if (tsm > ts)
                {
                    ts = tsm;
                }
            }
            if (ContractDatabase.Session().GetTable<OffSiteCustomFieldDefinition>().Any())
            {
                var tsm = ContractDatabase.Session().GetTable<OffSiteCustomFieldDefinition>().Max(a => a.ServerTimeStamp);
                if (tsm > ts)
                {
                    ts = tsm;
                }
            }
            if (ContractDatabase.Session().GetTable<OffSiteCustomRelationDefinition>().Any())
            {
                var tsm = ContractDatabase.Session().GetTable<OffSiteCustomRelationDefinition>().Max(a => a.ServerTimeStamp);
                if (tsm > ts)
                {
                    ts = tsm;
                }
            }
            if (ContractDatabase.Session().GetTable<OffSiteCustomRelationField>().Any())
            {
                var tsm = ContractDatabase.Session().GetTable<OffSiteCustomRelationField>().Max(a => a.ServerTimeStamp);
                if (tsm > ts)
                {
                    ts = tsm;
                }
            }

            // only take local changes
            res.CustomTypes = ContractDatabase.Session().GetTable<OffSiteCustomTypeDefinition>().Where(a => a.LocalTimeStamp != a.ServerTimeStamp).ToList();
            // A row counts as a local change when its LocalTimeStamp differs from its
            // ServerTimeStamp.
            res.CustomFields = ContractDatabase.Session().GetTable<OffSiteCustomFieldDefinition>().Where(a => a.LocalTimeStamp != a.ServerTimeStamp).ToList();
            res.CustomRelations = ContractDatabase.Session().GetTable<OffSiteCustomRelationDefinition>().Where(a => a.LocalTimeStamp != a.ServerTimeStamp).ToList();
            res.CustomRelationFields = ContractDatabase.Session().GetTable<OffSiteCustomRelationField>().Where(a => a.LocalTimeStamp != a.ServerTimeStamp).ToList();

            // Outgoing definitions are logged with true, while SaveManagedList logs incoming items
            // with false.
            InsertIntoCommunicationLog(res.CustomTypes, true);
            InsertIntoCommunicationLog(res.CustomFields, true);
            InsertIntoCommunicationLog(res.CustomRelations, true);
            InsertIntoCommunicationLog(res.CustomRelationFields, true);

            // upload and download
            var results = _ServiceContext.OffSiteSynchronizationClient.UploadAndRetrieveCustomTypeAndFieldDefinition(Guid.Parse(ContractId), ts, res);
            // Results are stored only on success. On failure, the local changes keep their
            // differing timestamps, so the next call selects them again.
            if (results.IsSuccessful)
            {
                SaveEntities(results.Result.CustomTypes);
                SaveEntities(results.Result.CustomFields);
                SaveEntities(results.Result.CustomRelations);
                SaveEntities(results.Result.CustomRelationFields);
            }
        }
    }
}

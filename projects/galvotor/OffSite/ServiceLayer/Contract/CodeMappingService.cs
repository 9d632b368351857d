/*
 * Resolves source values to code list entries for one contract, and creates and auto-maps new
 * mapping entries, caching per code list type. GetMapping gets the code list through
 * GetCodeListInstance, loads that type's non-deleted mappings keyed by MappedValue through
 * GetCodeMappingCache, and turns the matched MappedTableRecordId back into a list value.
 * AddMappingAndGetIfAutomapped puts a new entry into that same cache and into CodeMappingsToAdd,
 * then tries AutoMap, which compares string properties of every list value with the source text.
 * Auto-map settings come from a stored OffSiteCodeList JSON record or are built from the type's
 * string properties. Init must run before anything else, because every member reaches the database
 * and registrations through contractService.
 */
using galvotor.OffSite.ServiceLayer;
using galvotor.OffSite.ServiceLayer.ManagedLists;
using galvotor.Common.Objects.CodeLists;
using galvotor.Library.Converters;
using galvotor.Library.Generics;
using galvotor.Library.Logging;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.Library.Orm;
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using IQToolkit;
using IQToolkit.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public class CodeMappingService : ICodeMappingService, ICodeMappingStore
    {
        /// <summary>
        /// Set only by Init and used by every other member for the database session, ContractId and
        /// the mapping registrations, so calls before Init fail on a null reference.
        /// </summary>
        private IContractService contractService;
        /// <summary>
        /// Entries created by AddMappingAndGetIfAutomapped since the last ClearCache; nothing in
        /// this class writes them to the database.
        /// </summary>
        private List<OffSiteCodeMapping> codeMappingsToAdd = new List<OffSiteCodeMapping>();
        /// <summary>
        /// Per code list object type, the mappings keyed by MappedValue with null stored as ""; new
        /// entries are added here too, so later lookups find them before they reach the database.
        /// </summary>
        private Dictionary<Type, Dictionary<string, OffSiteCodeMapping>> listOfCodeMappingListMaps = new Dictionary<Type, Dictionary<string, OffSiteCodeMapping>>();
        private Dictionary<Type, ICodeList> codeListTables = new Dictionary<Type, ICodeList>();
        /// <summary>
        /// Filled lazily by GetAutoMapSettings; SaveAutoMapSettings writes only to the database, so
        /// a type already cached here keeps its earlier settings until ClearCache.
        /// </summary>
        private Dictionary<Type, CodeListAutoMapSettings> codeListAutomapSettings = new Dictionary<Type, CodeListAutoMapSettings>();
        /// <summary>
        /// Maps a MappedTableDefinition id to its object type; null results are cached as well, so
        /// an unmatched id is not searched again.
        /// </summary>
        private Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        public CodeMappingService()
        {
        }
        /// <summary>
        /// Clearing on Init keeps cached lists, mappings and pending entries of an earlier contract
        /// from leaking into the new one.
        /// </summary>
        public void Init(IContractService contractService)
        {
            this.contractService = contractService;
            this.ClearCache();
        }
        public void ClearCache()
        {
            this.codeMappingsToAdd.Clear();
            this.listOfCodeMappingListMaps.Clear();
            this.codeListTables.Clear();
            this.codeListAutomapSettings.Clear();
            this.typeCache.Clear();
        }
        /// <summary>
        /// Exposes the live list itself, so callers see entries added later and ClearCache empties
        /// what they hold.
        /// </summary>
        public List<OffSiteCodeMapping> CodeMappingsToAdd => this.codeMappingsToAdd;
        public IEnumerable<OffSiteCodeMapping> GetAllCodeMappingsFromDb()
        {
            // The Where on the session table is a deferred query; it runs only when the caller
            // enumerates it.
            return this.contractService.ContractDatabase.Session().GetTable<OffSiteCodeMapping>().Where(p => p.IsDeleted == false);
        }
        public ICodeList GetCodeListInstance(Type codeListObjectType)
        {
            ICodeList result;
            if (!this.codeListTables.TryGetValue(codeListObjectType, out result))
            {
                CodeListTypeDescriptorHolder holder = null;
                // Any failure of the registration lookup, such as a missing key, is rethrown with
                // the type name so the unregistered code list is identifiable.
                try
                {
                    holder = this.contractService.MappingRegistrationService.ListOfCodeListTables[codeListObjectType];
                }
                catch (Exception exc)
                {
                    throw new Exception("Unplanned use case: No CodeList Mapping is registered yet for CodeListObjectType='" + codeListObjectType.FullName + "'.", exc);
                }
                // Managed lists get an adapter bound to the contract and the AllowIsNotMapped
                // flag; other kinds need a public parameterless constructor on
                // holder.CodeListType.
                if (holder.ListType == ListTypeEnum.ManagedList)
                {
                    result = new CodeListAdapterForManagedList(this.contractService, codeListObjectType, holder.AllowIsNotMapped);
                }
                else
                {
                    result = (ICodeList)Activator.CreateInstance(holder.CodeListType);
                }
                // Cached only after creation succeeded, so one instance serves every later call
                // for the type until ClearCache.
                this.codeListTables.Add(codeListObjectType, result);
            }
            return result;
        }
        /// <summary>
        /// Loads all non-deleted mappings of one code list once and keys them by MappedValue, with
        /// null stored as the empty string. If the type has no object type descriptor, nothing is
        /// cached and null is returned, so callers then report NotMappedYet.
        /// </summary>
        private Dictionary<string, OffSiteCodeMapping> GetCodeMappingCache(Type codeListObjectType, ICodeList list)
        {
            Dictionary<string, OffSiteCodeMapping> result;
            if (!this.listOfCodeMappingListMaps.TryGetValue(codeListObjectType, out result))
            {
                // The indexer throws for an unregistered type; the public callers have already
                // passed GetCodeListInstance, which rejects that case first.
                var codeListTypeDescriptor = this.contractService.MappingRegistrationService.ListOfCodeListTables[codeListObjectType].CodeListObjectTypeDescriptor;
                if (codeListTypeDescriptor != null)
                {
                    // The query is deferred, so the error messages below enumerate it again and
                    // run it a second time.
                    var records = this.contractService.ContractDatabase.Session().GetTable<OffSiteCodeMapping>().Where(p => p.MappedTableDefinition == codeListTypeDescriptor.ObjectId && p.IsDeleted == false);
                    result = new Dictionary<string, OffSiteCodeMapping>();
                    foreach (var r in records)
                    {
                        try
                        {
                            Logger.Instance.Debug("CodeListType:"
                                                  + codeListObjectType.FullName
                                                  + " record:" + (r.MappedValue ?? ""));
                            // Dictionary.Add throws on a duplicate key, and a null MappedValue
                            // collides with an empty one because both become ""; the catch adds
                            // the keys loaded so far and all values to the message.
                            result.Add(r.MappedValue ?? "", r);

                        }
                        catch (Exception exc)
                        {
                            throw new Exception("CodeListType:"
                                                + codeListObjectType.FullName
                                                + " message:" + exc.Message
                                                + " record:" + (r.MappedValue ?? "")
                                                + " dict-set:" + string.Join("|", result.Keys)
                                                + " all set:" + string.Join("|", from p in records select p.MappedValue ?? "")
                                                + "", exc);
                        }
                    }

                    try
                    {
                        this.listOfCodeMappingListMaps.Add(codeListObjectType, result);
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("CodeListType:"
                            + codeListObjectType.FullName
                            + " message:" + exc.Message
                            + " dict-set:" + string.Join("|", result.Keys)
                            + " all set:" + string.Join("|", from p in records select p.MappedValue ?? "")
                            + "", exc);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns None with result set when the entry points to a record the list resolves,
        /// MappedToNull when the entry has no record id or the list gives null, and NotMappedYet
        /// when no entry exists. Example: sourceValue 42 looks up key "42"; an entry with
        /// MappedTableRecordId "7" yields list.GetValueFromKey("7").
        /// </summary>
        public CodeListResultEnum GetMapping(object sourceValue, Type codeListObjectType, out object result)
        {
            var resultState = CodeListResultEnum.None;
            result = null;
            var list = this.GetCodeListInstance(codeListObjectType);
            var mapList = this.GetCodeMappingCache(codeListObjectType, list);
            if (mapList == null)
            {
                return CodeListResultEnum.NotMappedYet;
            }
            OffSiteCodeMapping offSiteCodeMapping;
            string key = null;
            // A null source uses the "" key, which is where GetCodeMappingCache stores mappings
            // whose MappedValue is null.
            if (sourceValue != null)
            {
                key = sourceValue.ToString();
            }
            else
            {
                key = "";
            }
            if (!mapList.TryGetValue(key, out offSiteCodeMapping))
            {
                resultState = CodeListResultEnum.NotMappedYet;
            }
            else
            {
                if (offSiteCodeMapping.MappedTableRecordId != null)
                {
                    result = list.GetValueFromKey(offSiteCodeMapping.MappedTableRecordId);
                }
                if (result == null)
                {
                    resultState = CodeListResultEnum.MappedToNull;
                }
            }
            return resultState;
        }
        public string GetMappedTableDefinition(Type codeListObjectType)
        {
            // The descriptor's ObjectId is the value stored in MappedTableDefinition and matched
            // later by GetCodeListObjectType and GetCodeListSettingsRecord.
            return this.contractService.MappingRegistrationService.MappingContainerContext.GetTypeDescriptor(codeListObjectType, ObjectTypeEnum.UserDefinedObject).ObjectId;
        }
        /// <summary>
        /// Precondition: no mapping exists yet for this source text, because mapList.Add throws
        /// ArgumentException on an existing key. The entry goes to the cache and to
        /// CodeMappingsToAdd before auto-mapping is tried.
        /// </summary>
        public CodeListResultEnum AddMappingAndGetIfAutomapped(object sourceValue, object description, Type codeListObjectType, out object result)
        {
            var resultState = CodeListResultEnum.None;
            result = null;
            
            var list = this.GetCodeListInstance(codeListObjectType);
            var mapList = this.GetCodeMappingCache(codeListObjectType, list);
            
            if (mapList == null)
            {
                return CodeListResultEnum.NotMappedYet;
            }
            var newMappingEntry = new OffSiteCodeMapping();
            newMappingEntry.ContractId = this.contractService.ContractId;
            newMappingEntry.LocalTimeStamp = DateTime.UtcNow;
            if (description != null)
            {
                newMappingEntry.MappedDescription = description.ToString();
            }
            if (sourceValue != null)
            {
                newMappingEntry.MappedValue = sourceValue.ToString();
            }
            newMappingEntry.MappedTableDefinition = this.GetMappedTableDefinition(codeListObjectType);

            // Adding to the in-memory cache lets GetMapping below, and any later call, find the
            // entry without a database round trip.
            mapList.Add(newMappingEntry.MappedValue ?? "", newMappingEntry);
            this.codeMappingsToAdd.Add(newMappingEntry);
            // A new entry has no MappedTableRecordId, so MappedToNull holds unless auto-mapping
            // assigns one.
            resultState = CodeListResultEnum.MappedToNull;
            if (this.AutoMap(newMappingEntry))
            {
                // The cache holds the same object AutoMap just updated, so this returns None with
                // the resolved value, or MappedToNull if the list cannot resolve the id.
                resultState = this.GetMapping(sourceValue, codeListObjectType, out result);
            }
            return resultState;
        }

        /// <summary>
        /// Uses the given settings instead of the cached ones; returns false when the entry's
        /// MappedTableDefinition matches no registered type.
        /// </summary>
        public bool AutoMap(OffSiteCodeMapping codeMapping, CodeListAutoMapSettings settings)
        {
            if (codeMapping == null) return false;
            var codeListObjectType = this.GetCodeListObjectType(codeMapping.MappedTableDefinition);
            if (codeListObjectType == null) return false;
            return this.AutoMap(codeMapping, settings, codeListObjectType);
        }

        /// <summary>
        /// Same as the public overload but with the cached or stored settings of the resolved type.
        /// </summary>
        private bool AutoMap(OffSiteCodeMapping codeMapping)
        {
            if (codeMapping == null) return false;
            var codeListObjectType = this.GetCodeListObjectType(codeMapping.MappedTableDefinition);
            if (codeListObjectType == null) return false;
            var settings = this.GetAutoMapSettings(codeListObjectType);
            return this.AutoMap(codeMapping, settings, codeListObjectType);
        }

        /// <summary>
        /// A list value counts once: its enabled properties are checked in order and the loop
        /// breaks on the first one whose lowercased, trimmed text equals the entry's. Only exactly
        /// one matching value sets MappedTableRecordId. Example: MappedValue " Red " matches Name
        /// "red"; if two values contain "red", none is chosen and false is returned.
        /// </summary>
        private bool AutoMap(OffSiteCodeMapping codeMapping, CodeListAutoMapSettings settings, Type codeListObjectType)
        {
            if (codeMapping == null || settings?.AutoMapProperties == null) return false;
            var codeList = this.GetCodeListInstance(codeListObjectType);
            var foundResult = new List<string>();
            foreach (var c in codeList.GetValues())
            {
                foreach (var p in settings.AutoMapProperties.Where(p => p.IsAutoMapProperty == true))
                {
                    // Properties are looked up by name on the list's element type; a stored name
                    // with no such property is skipped.
                    var propInfo = codeList.ListType.GetProperty(p.PropertyName);
                    if (propInfo != null)
                    {
                        var val = propInfo.GetValue(c)?.ToString();
                        if (val != null)
                        {
                            val = val.ToLower().Trim();
                            // A null MappedValue never matches, so entries created from a null
                            // source are never auto-mapped.
                            var mappedValue = codeMapping?.MappedValue;
                            if (codeMapping?.MappedValue != null)
                            {
                                mappedValue = mappedValue.ToLower().Trim();
                                if (mappedValue == val)
                                {
                                    foundResult.Add(c.Id);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (foundResult.Count == 1)
            {
                codeMapping.MappedTableRecordId = foundResult[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the first registration whose descriptor ObjectId equals the id; Dictionary lookups
        /// throw ArgumentNullException when the id is null.
        /// </summary>
        private Type GetCodeListObjectType(string mappedTableDefinition)
        {
            Type result;
            if (!this.typeCache.TryGetValue(mappedTableDefinition, out result))
            {
                result = (from p in this.contractService.MappingRegistrationService.ListOfCodeListTables where p.Value.CodeListObjectTypeDescriptor?.ObjectId == mappedTableDefinition select p.Value.CodeListObjectTypeDescriptor?.UnderlyingType).FirstOrDefault();
                this.typeCache.Add(mappedTableDefinition, result);
            }
            return result;
        }

        /// <summary>
        /// Loads each type's settings once, stored or default, and keeps them until ClearCache.
        /// </summary>
        public CodeListAutoMapSettings GetAutoMapSettings(Type codeListObjectType)
        {
            CodeListAutoMapSettings result = null;
            if (!this.codeListAutomapSettings.TryGetValue(codeListObjectType, out result))
            {
                result = this.GetAutoMapSettingsJsonOrDefault(codeListObjectType);
                this.codeListAutomapSettings.Add(codeListObjectType, result);
            }
            return result;
        }

        /// <summary>
        /// Null arguments are ignored. An existing record for the type's definition is updated;
        /// otherwise a new one is created for this contract, and InsertOrUpdate persists it either
        /// way.
        /// </summary>
        public void SaveAutoMapSettings(Type codeListObjectType, CodeListAutoMapSettings autoMapSettings)
        {
            if (codeListObjectType == null || autoMapSettings == null) return;
            var record = this.GetCodeListSettingsRecord(codeListObjectType);

            if (record == null)
            {
                record = new OffSiteCodeList();
                record.ContractId = this.contractService.ContractId;
                record.LocalTimeStamp = DateTime.UtcNow;
                record.MappedTableDefinition = this.GetMappedTableDefinition(codeListObjectType);
            }
            record.AutoMapSettings = galvotor.Library.Converters.JsonConverter.SerializeObject(autoMapSettings);

            this.contractService.ContractDatabase.Session().GetTable<OffSiteCodeList>().InsertOrUpdate(record);
        }

        /// <summary>
        /// Falls back to the defaults when there is no record, its JSON is null, or deserialization
        /// returns null.
        /// </summary>
        private CodeListAutoMapSettings GetAutoMapSettingsJsonOrDefault(Type codeListObjectType)
        {
            CodeListAutoMapSettings result = null;
            var record = this.GetCodeListSettingsRecord(codeListObjectType);
            if (record != null)
            {
                result = GetCodeListAutomapSettings(record);
            }
            if (result == null)
            {
                result = GetCodeListDefaultAutomapSettings(codeListObjectType);
            }
            return result;
        }

        private static CodeListAutoMapSettings GetCodeListAutomapSettings(OffSiteCodeList record)
        {
            var json = record?.AutoMapSettings;
            if (json == null) return null;
            return JsonConverter.DeserializeObject<CodeListAutoMapSettings>(json);
        }

        /// <summary>
        /// Gets the code list settings record for the MappedTableDefinition of the code list object type
        /// </summary>
        /// <param name="codeListObjectType"></param>
        /// <returns></returns>
        private OffSiteCodeList GetCodeListSettingsRecord(Type codeListObjectType)
        {
            var mappedTableDefinition = GetMappedTableDefinition(codeListObjectType);
            // Matches only on definition and IsDeleted and takes the first such record.
            return this.contractService.ContractDatabase.Session().GetTable<OffSiteCodeList>().Where(p => p.IsDeleted == false && p.MappedTableDefinition == mappedTableDefinition).FirstOrDefault();
        }

        /// <summary>
        /// Creates default automap properties
        /// </summary>
        /// <param name="codeListObjectType"></param>
        /// <returns></returns>
        private static CodeListAutoMapSettings GetCodeListDefaultAutomapSettings(Type codeListObjectType)
        {
            var settings = new CodeListAutoMapSettings();
            settings.AutoMapProperties = new List<CodeListAutoMapProperty>();
            // The Id property name is derived from an expression, so the comparison below follows
            // a rename of ICodeListObject.Id.
            var idProperty = ReflectionHelper.GetPropertyNameFromExpression<ICodeListObject>(pr => pr.Id);
            foreach (var propertyInfo in GetAutoMapPropertyInfos(codeListObjectType))
            {
                var prop = new CodeListAutoMapProperty();
                prop.PropertyName = propertyInfo.Name;
                //Make all Automap properties except the Id-property itself
                prop.IsAutoMapProperty = propertyInfo.Name != idProperty;
                settings.AutoMapProperties.Add(prop);
            }
            return settings;
        }

        private static PropertyInfo[] GetAutoMapPropertyInfos(Type codeListObjectType)
        {
            // Selects public properties whose declared type is exactly string; for Id, Name and
            // Code strings plus an int Sort, defaults are Id (disabled), Name and Code.
            return codeListObjectType.GetProperties().Where(p => p.PropertyType == typeof(String)).ToArray();
        }
    }
}

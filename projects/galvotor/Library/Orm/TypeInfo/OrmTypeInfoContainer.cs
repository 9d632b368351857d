/*
 * Builds and caches reflection-based metadata (OrmTypeInfo) for classes whose own type or a base
 * type carries OrmTypeInfoAttribute: ORM name, original and actual type, system fields, primary
 * key, and scalar and collection foreign keys. The public TryGetAndRegisterOrmType first checks
 * the database-type and completed dictionaries and otherwise runs the private registration. That
 * registration records an OrmType-phase filling status, creates or reuses the info and resolves
 * extension types. It then collects fields, the primary key and, for full registrations only,
 * foreign keys, and publishes the info in completedTypeInfos. FillOrmFields, FillPrimaryKeys and
 * FillForeignKeys each run one phase under its own filling status and poll in 10 ms steps while a
 * status they found is not completed. ClearCache empties every dictionary and list, including the
 * shared field, key and foreign-key caches.
 */
using galvotor.Library.Assemblies;
using galvotor.Library.Orm.CustomFields.Objects.Config;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeLoader;
using galvotor.Library.TypeHandling;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace galvotor.Library.Orm.TypeInfo
{
    public partial class OrmTypeInfoContainer
    {
        /// <summary>
        /// Holds every type whose registration has started, including ones still being filled.
        /// Readers that need finished data use completedTypeInfos instead.
        /// </summary>
        private Dictionary<Type, OrmTypeInfo> typeInfos = new Dictionary<Type, OrmTypeInfo>();   //is growing prozess, while filling... ....
        /// <summary>
        /// Only full registrations (forceRegister false) add here, keyed by the requested type.
        /// Several keys can therefore point at one info, which is why OrmTypeInfos and
        /// GetOrmTypeInfoByOrmTypeName apply Distinct.
        /// </summary>
        private Dictionary<Type, OrmTypeInfo> completedTypeInfos = new Dictionary<Type, OrmTypeInfo>();
        /// <summary>
        /// Maps a database type to the info of its ORM type. Only RegisterDatabaseTypes writes
        /// here, and only for the first database type bound to an info.
        /// </summary>
        private Dictionary<Type, OrmTypeInfo> databaseTypeInfos = new Dictionary<Type, OrmTypeInfo>();

        /// <summary>
        /// One entry per OrmTypeName. It holds the SystemField objects already built, so collecting
        /// the original type and then the actual type reuses the same field instances instead of
        /// creating a second field per member name.
        /// </summary>
        private List<OrmTypeInfoFieldCache> fieldCaches = new List<OrmTypeInfoFieldCache>();
        /// <summary>
        /// One entry per info reference, written by FillPrimaryKeys.
        /// </summary>
        private List<OrmTypeInfoPrimaryKeyCache> primaryKeyCaches = new List<OrmTypeInfoPrimaryKeyCache>();

        /// <summary>
        /// Every foreign key built, matched on MyType plus navigation member name and type. A
        /// rebuild updates Fields and NavigationKeyFields on the cached instance, so every info
        /// already holding that instance sees the new values.
        /// </summary>
        private List<ForeignKeyInfo> foreignKeyCache = new List<ForeignKeyInfo>();

        /// <summary>
        /// One entry per type and phase. OrmType-phase entries carry the info that other lookups
        /// reuse; Fields, PrimaryKeys and ForeignKeys entries use the info's original type as their
        /// OrmType.
        /// </summary>
        private List<OrmTypeInfoFillingStatus> fillingStatuses = new List<OrmTypeInfoFillingStatus>();

        /// <summary>
        /// Consulted first by GetTypeFromOrmTypeDescriptor before the descriptor is parsed.
        /// </summary>
        private Dictionary<string, Type> typesByOrmTypeDescriptor = new Dictionary<string, Type>();

        /// <summary>
        /// While this holds a thread other than the caller, FillForeignKeys waits in 10 ms steps
        /// before touching any status.
        /// </summary>
        private Thread foreignKeysCaller;

        private string compilationId;
        public string CompilationId
        {
            get { return compilationId; }
            set
            {
                compilationId = value;
            }
        }

        /// <summary>
        /// Runs a full registration (forceRegister false), so the type ends up completed and in
        /// completedTypeInfos. With the flag true the completed cache is skipped, the type is
        /// collected again, and value-type and string members of its direct base type are added as
        /// fields; the completed entry is then replaced.
        /// </summary>
        public OrmTypeInfo ForceRegisterOrmType(Type ormType, bool handleInheritedPropertiesAsSystemField)
        {
            return TryGetAndRegisterOrmType(ormType, false, handleInheritedPropertiesAsSystemField);
        }
        /// <summary>
        /// Same full registration without the inherited-member handling, so an already completed
        /// type is returned from the cache unchanged.
        /// </summary>
        public OrmTypeInfo ForceRegisterOrmType(Type ormType)
        {
            return TryGetAndRegisterOrmType(ormType, false, false);
        }

        /// <summary>
        /// Only returns infos bound by RegisterDatabaseTypes; it never registers anything and
        /// yields null for any other type.
        /// </summary>
        public OrmTypeInfo TryGetOrmInfoByDatabaseType(Type ormType)
        {
            OrmTypeInfo oti;
            databaseTypeInfos.TryGetValue(ormType, out oti);
            return oti;
        }

        /// <summary>
        /// Finds the attribute-carrying type in the base chain and looks up the completed info with
        /// the same OrmTypeName, so the ORM type must already be fully registered under that name.
        /// </summary>
        public OrmTypeInfo RegisterDatabaseTypes(Type ormType)
        {
            OrmTypeInfo oti;
            if (!databaseTypeInfos.TryGetValue(ormType, out oti))
            {
                var originalTypeInfo = TryGetOrmTypeOriginalTypeInfo(ormType);
                if (originalTypeInfo != null)
                {
                    var ormTypeInfo = GetOrmTypeInfoByOrmTypeName(originalTypeInfo.OrmTypeName);

                    // Only the first database type is bound and recorded. A later, different
                    // database type for the same ORM type still gets the info returned, but is not
                    // added to databaseTypeInfos and repeats this lookup on every call.
                    if (ormTypeInfo.DatabaseType == null)
                    {
                        ormTypeInfo.SetDatabaseType(ormType);
                        databaseTypeInfos.Add(ormType, ormTypeInfo);
                    }

                    return ormTypeInfo;
                }
                else
                {
                    // No type in the base chain carries OrmTypeInfoAttribute.
                    return null;
                }
            }
            else
            {
                return oti;
            }
        }

        /// <summary>
        /// Main lookup. Unlike the private overload it returns null for types without
        /// OrmTypeInfoAttribute instead of throwing, and it registers ORM types on first use.
        /// </summary>
        public OrmTypeInfo TryGetAndRegisterOrmType(Type ormType)
        {
            if (ormType == null)
            {
                throw new ArgumentNullException("ormType");
            }
            // A type whose full name contains "_Proxy" is replaced by its direct base type, so a
            // proxy shares the info of the class it derives from. Only one level is stripped.
            if (ormType.FullName.Contains("_Proxy"))
            {
                ormType = ormType.BaseType;
            }

            OrmTypeInfo oti = null;
            // Database types win over completed registrations. A type still being registered is in
            // neither dictionary; the private overload then finds its OrmType status and reuses
            // that info.
            if (!databaseTypeInfos.TryGetValue(ormType, out oti) && !completedTypeInfos.TryGetValue(ormType, out oti))
            {
                if (TryGetOrmTypeOriginalTypeInfo(ormType) == null)
                {
                    oti = null;
                }
                else
                {
                    oti = TryGetAndRegisterOrmType(ormType, false, false);
                }
            }

            return oti;
        }

        /// <summary>
        /// For a name-based descriptor only completed infos are searched, and the info's ActualType
        /// is returned, which can be a type derived from the one that produced the descriptor, or
        /// null if the name is not registered. Any other descriptor is loaded through
        /// AssemblyFunctions by fully qualified name.
        /// </summary>
        public Type GetTypeFromOrmTypeDescriptor(string ormTypeDescriptor)
        {
            Type t = null;
            if (!typesByOrmTypeDescriptor.TryGetValue(ormTypeDescriptor, out t))
            {
                var desc = new TypeLoadKey(ormTypeDescriptor);
                if (desc.GetLoadMethod() == OrmTypeLoadMethod.OrmTypeName)
                {
                    t = GetOrmTypeInfoByOrmTypeName(desc.GetName())?.ActualType;
                }
                else
                {
                    t = AssemblyFunctions.GetTypeFromFullyQualifiedName(desc.GetName());
                }
            }

            return t;
        }

        /// <summary>
        /// Inverse of GetTypeFromOrmTypeDescriptor. For an ORM type it registers the type and
        /// builds a descriptor from its OrmTypeName, so the descriptor later resolves to whatever
        /// actual type that name has at that time; other types use their fully qualified name.
        /// </summary>
        public string GetOrmTypeDescriptor(Type type)
        {
            TypeLoadKey desc;
            var oti = TryGetAndRegisterOrmType(type);
            if (oti != null)
            {
                desc = TypeLoadKey.ForOrmTypeName(oti.OrmTypeName);
            }
            else
            {
                desc = TypeLoadKey.ForFullyQualifiedName(AssemblyFunctions.GetFullyQualifiedName(type));
            }

            return desc.ToString();
        }

        /// <summary>
        /// Core registration. With forceRegister true the info is built with fields and primary key
        /// but no foreign keys, its status stays incomplete and it is not published in
        /// completedTypeInfos. Foreign-key building uses exactly this mode for navigation targets.
        /// </summary>
        private OrmTypeInfo TryGetAndRegisterOrmType(Type ormType, bool forceRegister, bool handleInheritedPropertiesAsSystemField)
        {
            {
                OrmTypeInfo oti = null;
                // The shortcut is skipped when inherited properties are requested, so that pass
                // can add the base type's value fields to an info that is already completed.
                if (!handleInheritedPropertiesAsSystemField && completedTypeInfos.TryGetValue(ormType, out oti))
                {
                    return oti;
                }
                {
                    // Throws when no type in the base chain carries OrmTypeInfoAttribute, so
                    // callers that may pass other types must check first, as the public overload
                    // does.
                    OriginalTypeInfo oriTypeInfo = GetOrmTypeOriginalTypeInfo(ormType);

                    // Used only when no status exists yet; otherwise it is replaced by the status
                    // already found.
                    var fillingStatus = new OrmTypeInfoFillingStatus();

                    // First look for a status of the OrmType phase keyed on this exact type. If
                    // there is none, look for one whose original type has the same
                    // assembly-qualified name, so derived or database types share the status of
                    // their ORM type. The later phases (fields, keys) are keyed on the original
                    // type too, and do not count as a registration of it.
                    var statusesForThisType = fillingStatuses
                        .Where(t => t.OrmType == ormType && t.Status == OrmTypeInfoFillingEnum.OrmType)
                        .ToList();
                    if (statusesForThisType.Count == 0)
                    {
                        statusesForThisType = fillingStatuses
                            .Where(t => ormType.AssemblyQualifiedName == t.OriginalOrmType?.AssemblyQualifiedName && t.Status == OrmTypeInfoFillingEnum.OrmType)
                            .ToList();
                    }

                    if (statusesForThisType.Count == 0)  //type not registered...
                    {
                        // The status is added before any field or key work, so a nested or
                        // concurrent registration of the same type finds it and shares its info
                        // instead of creating a second one.
                        fillingStatus.OrmType = ormType;
                        fillingStatus.Completed = false;
                        fillingStatus.Status = OrmTypeInfoFillingEnum.OrmType;
                        fillingStatuses.Add(fillingStatus);

                        // The search is by OriginalType, not by key. An info created for this type
                        // as original type is reused even when no matching OrmType status is
                        // present.
                        oti = typeInfos.Values.FirstOrDefault(t => t.OriginalType == ormType);
                        if (oti == null)
                        {
                            // The new info takes the attribute-carrying type as OriginalType and
                            // the requested type as ActualType. Registering Derived first, where
                            // only Base has the attribute, gives OriginalType Base and ActualType
                            // Derived under key Derived.
                            oti = CreateOrmTypeInfo(ormType, oriTypeInfo);

                            typeInfos.Add(ormType, oti);
                        }
                        else //eigentlich wäre es besser wenn man solche anderszustände verhindern würde.......
                        {
                            //remoing previously loaded failing filling statuses
                            foreach (var item in fillingStatuses
                                .Where(t =>
                                t.OrmType == ormType &&
                                t.OrmTypeInfo != oti)
                                .ToList())
                            {
                                fillingStatuses.Remove(item);
                            }

                            // Types implementing IDoNotUpdateOrmType leave the info's ActualType
                            // as it is; all others may move it to a more derived type.
                            if (!typeof(IDoNotUpdateOrmType).IsAssignableFrom(ormType))
                            {
                                UpdateActualType(ormType, oti);
                            }
                        }

                        fillingStatus.OrmTypeInfo = oti;
                    }
                    else  //type already registered, waiting for completed status...
                    {
                        // Reuses the status found by either lookup; the info to fill comes from
                        // that status.
                        fillingStatus = statusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.OrmType);
                        if (!typeof(IDoNotUpdateOrmType).IsAssignableFrom(ormType))
                        {
                            UpdateActualType(ormType, fillingStatus.OrmTypeInfo);
                        }

                        // Adds this type as an extra key for the shared info, so typeInfos can map
                        // several related types to one info.
                        if (!typeInfos.ContainsKey(ormType))
                        {
                            typeInfos.Add(ormType, fillingStatus.OrmTypeInfo);
                        }
                    }

                    // Runs on every registration but only fills ExtendedBy and ExtendedFrom while
                    // they are still unset, so the first registered type that provides them wins.
                    CheckExtensionTypes(ormType, fillingStatus.OrmTypeInfo);

                    CollectFieldsAndKeys(ormType, fillingStatus.OrmTypeInfo, forceRegister, handleInheritedPropertiesAsSystemField);

                    // Only a full registration marks the status as completed and publishes the
                    // type in the done cache. Threads polling in TryGetOrmTypeInfo keep
                    // waiting on forced registrations.
                    if (!forceRegister)
                    {
                        fillingStatus.Completed = true;
                        // Dictionary.Add throws on a duplicate key. Only the inherited-properties
                        // pass gets here with the key already present, since every other call
                        // returns from the cache check first.
                        if (handleInheritedPropertiesAsSystemField && completedTypeInfos.ContainsKey(ormType))
                        {
                            completedTypeInfos.Remove(ormType);
                        }

                        completedTypeInfos.Add(ormType, fillingStatus.OrmTypeInfo);
                    }

                    return fillingStatus.OrmTypeInfo;
                }
            }
        }

        /// <summary>
        /// Returns null when no status exists for the type or its original type. Otherwise it
        /// blocks the calling thread, checking every 10 ms, until the status reports completion.
        /// </summary>
        internal OrmTypeInfo TryGetOrmTypeInfo(Type ormtype)
        {
            OrmTypeInfoFillingStatus fillStatus = GetOrmTypeInfoFillingStatus(ormtype);
            while (fillStatus != null && !fillStatus.Completed)
            {
                Thread.Sleep(10);
            }
            if (fillStatus != null)
            {
                return fillStatus.OrmTypeInfo;
            }

            return null;
        }

        /// <summary>
        /// Same status lookup without waiting, so the info can be returned while its registration
        /// is still running.
        /// </summary>
        public OrmTypeInfo GetIncompleteOrmTypeInfoForType(Type type)
        {
            var fillStatus = GetOrmTypeInfoFillingStatus(type);
            if (fillStatus != null)
            {
                return fillStatus.OrmTypeInfo;
            }

            return null;
        }

        /// <summary>
        /// First matches statuses whose OrmType is this type, in any phase. If there are none, it
        /// matches statuses whose OriginalOrmType is the attribute-carrying type in this type's
        /// base chain. From the matches it picks the OrmType-phase status, so a type with only
        /// phase statuses yields null.
        /// </summary>
        private OrmTypeInfoFillingStatus GetOrmTypeInfoFillingStatus(Type type)
        {
            var statusesForThisType = fillingStatuses
                        .Where(t => t.OrmType == type)
                        .ToList();

            if (statusesForThisType.Count == 0)
            {
                var originalTypeInfo = TryGetOrmTypeOriginalTypeInfo(type);
                // Types without the attribute never have a status.
                if (originalTypeInfo == null)
                {
                    return null;
                }

                statusesForThisType = fillingStatuses
                .Where(t => originalTypeInfo.Type == t.OriginalOrmType)
                .ToList();
            }

            var fillingStatus = new OrmTypeInfoFillingStatus();

            // The type is an ORM type but registration has not started for it or its original
            // type.
            if (statusesForThisType.Count == 0)
            {
                return null;
            }
            fillingStatus = statusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.OrmType);

            return fillingStatus;
        }

        /// <summary>
        /// Searches completed infos only. Distinct collapses keys that share one info, and
        /// SingleOrDefault throws InvalidOperationException if two distinct infos carry the same
        /// name.
        /// </summary>
        public OrmTypeInfo GetOrmTypeInfoByOrmTypeName(string ormTypeName)
        {
            return completedTypeInfos.Values.Where(t => t.OrmTypeName == ormTypeName).Distinct().SingleOrDefault();
        }

        /// <summary>
        /// Collects SystemFieldAttribute members from the original type and, when the actual type
        /// differs by assembly-qualified name, from the actual type too. Inherited value members
        /// are never added in this phase.
        /// </summary>
        internal void FillOrmFields(OrmTypeInfo oti)
        {
            var statusesForThisType = fillingStatuses
                       .Where(t => t.OrmTypeInfo == oti && t.Status == OrmTypeInfoFillingEnum.Fields)
                       .ToList();
            // Used only when no Fields status is found for this info; otherwise it is replaced by
            // the found one.
            var fillingStatus = new OrmTypeInfoFillingStatus();
            if (statusesForThisType.Count == 0)  //type not registered...
            {
                fillingStatus.OrmType = oti.OriginalType;
                fillingStatus.Completed = false;
                fillingStatus.Status = OrmTypeInfoFillingEnum.Fields;

                fillingStatuses.Add(fillingStatus);
                if (oti.OriginalType != null)
                {
                    CollectSystemFields(oti.OriginalType, oti, false);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    CollectSystemFields(oti.ActualType, oti, false);
                }

                fillingStatus.Completed = true;
            }
            else
            {
                fillingStatus = statusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.Fields);
            }
            // A status created above is already completed; a found one may still be filled by
            // another thread, so this waits in 10 ms steps.
            while (!fillingStatus.Completed)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Looks at the type's public members, inherited ones included, that carry
        /// SystemFieldAttribute, where the attribute lookup also searches inherited declarations. A
        /// field object is built once per OrmTypeName and member name, with type, description and
        /// display name from LanguageManager, and reused on later passes.
        /// </summary>
        private void CollectSystemFields(Type type, OrmTypeInfo oti, bool handleInheritedPropertiesAsSystemField)
        {
            var fieldCache = fieldCaches.FirstOrDefault(t => t.OrmTypeInfo.OrmTypeName == oti.OrmTypeName);
            if (fieldCache == null)
            {
                fieldCache = new OrmTypeInfoFieldCache();
                fieldCache.OrmTypeInfo = oti;
                fieldCaches.Add(fieldCache);
            }

            foreach (var member in type.GetMembers())
            {
                if (member.GetCustomAttributes(typeof(SystemFieldAttribute), true).HasAny())
                {
                    var ormField = fieldCache.OrmFields.FirstOrDefault(t => t.FieldName == member.Name);
                    if (ormField == null)
                    {
                        ormField = new SystemField();
                        ormField.Type = GetTypeFromMember(member);
                        ormField.Description = Language.LanguageManager.GetDescription(member);
                        ormField.DisplayName = Language.LanguageManager.GetDisplayName(member);
                        ormField.SetOrmTypeInfo(oti);
                        ormField.FieldName = member.Name;

                        fieldCache.OrmFields.Add(ormField);
                    }
                    // IsManuallyEntered is only ever set to true here and never cleared, so one
                    // pass that sees the attribute marks the shared field for good.
                    if (member.GetCustomAttributes(typeof(IsManuallyEnteredAttribute), true).HasAny())
                    {
                        ormField.IsManuallyEntered = true;
                    }
                    // Checks both the reference and the name, so an info never gets two fields
                    // with the same FieldName.
                    if (!oti.OrmFields.Contains(ormField) && !oti.OrmFields.Any(t => t.FieldName == ormField.FieldName))
                    {
                        oti.OrmFields.Add(ormField);
                    }
                }
            }

            // Only the direct base type is scanned, but GetMembers on it also returns that base's
            // own inherited public members. CollectValueFields does not recurse further.
            if (handleInheritedPropertiesAsSystemField && type.BaseType != null)
            {
                CollectValueFields(type.BaseType, oti);
            }
        }

        /// <summary>
        /// Adds public fields and properties of simple types as fields without needing any
        /// attribute. It shares the field cache with CollectSystemFields, so a member already
        /// collected as a system field keeps its existing object.
        /// </summary>
        private void CollectValueFields(Type type, OrmTypeInfo oti)
        {
            var fieldCache = fieldCaches.FirstOrDefault(t => t.OrmTypeInfo.OrmTypeName == oti.OrmTypeName);
            if (fieldCache == null)
            {
                fieldCache = new OrmTypeInfoFieldCache();
                fieldCache.OrmTypeInfo = oti;
                fieldCaches.Add(fieldCache);
            }

            foreach (var member in type.GetMembers())
            {
                Type memberType = null;
                if (member.MemberType == MemberTypes.Field)
                {
                    memberType = ((FieldInfo)member).FieldType;
                }
                else if (member.MemberType == MemberTypes.Property)
                {
                    memberType = ((PropertyInfo)member).PropertyType;
                }

                if (memberType != null)
                {
                    bool shouldBePresent = false;
                    // Value types include primitives, enums, Nullable<T> and structs such as
                    // DateTime. Together with string these qualify; classes, arrays and interfaces
                    // are skipped.
                    if (memberType.IsValueType)
                    {
                        shouldBePresent = true;
                    }
                    else if (memberType == typeof(string))
                    {
                        shouldBePresent = true;
                    }
                    else if (memberType.IsPrimitive)
                    {
                        shouldBePresent = true;
                    }
                    else if (memberType.IsEnum)
                    {
                        shouldBePresent = true;
                    }


                    if (shouldBePresent)
                    {

                        var ormField = fieldCache.OrmFields.FirstOrDefault(t => t.FieldName == member.Name);
                        if (ormField == null)
                        {
                            ormField = new SystemField();
                            ormField.Type = GetTypeFromMember(member);
                            ormField.Description = Language.LanguageManager.GetDescription(member);
                            ormField.DisplayName = Language.LanguageManager.GetDisplayName(member);
                            ormField.SetOrmTypeInfo(oti);
                            ormField.FieldName = member.Name;

                            fieldCache.OrmFields.Add(ormField);
                        }
                        if (member.GetCustomAttributes(typeof(IsManuallyEnteredAttribute), true).HasAny())
                        {
                            ormField.IsManuallyEntered = true;
                        }
                        // Same reference-and-name check as for system fields, so a name already
                        // present is not added twice.
                        if (!oti.OrmFields.Contains(ormField) && !oti.OrmFields.Any(t => t.FieldName == ormField.FieldName))
                        {
                            oti.OrmFields.Add(ormField);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the primary key once per info and caches it in primaryKeyCaches. If the actual
        /// type differs from the original type and also declares keys, its key overwrites the
        /// original one.
        /// </summary>
        internal void FillPrimaryKeys(OrmTypeInfo oti)
        {
            var statusesForThisType = fillingStatuses
                       .Where(t => t.OrmTypeInfo == oti && t.Status == OrmTypeInfoFillingEnum.PrimaryKeys)
                       .ToList();
            var fillingStatus = new OrmTypeInfoFillingStatus();

            if (statusesForThisType.Count == 0)  //type not registered...
            {
                fillingStatus.OrmType = oti.OriginalType;
                fillingStatus.Completed = false;
                fillingStatus.Status = OrmTypeInfoFillingEnum.PrimaryKeys;

                fillingStatuses.Add(fillingStatus);

                // The cache entry is per info reference and is reused on later calls, keeping the
                // last key computed for that info.
                var primaryKeyCache = primaryKeyCaches.FirstOrDefault(t => t.OrmTypeInfo == oti);
                if (primaryKeyCache == null)
                {
                    primaryKeyCache = new OrmTypeInfoPrimaryKeyCache();
                    primaryKeyCache.OrmTypeInfo = oti;
                    primaryKeyCaches.Add(primaryKeyCache);
                }

                if (oti.OriginalType != null)
                {
                    primaryKeyCache.PrimaryKey = BuildPrimaryKey(oti.OriginalType, oti);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    // BuildPrimaryKey sees inherited public properties, so a derived actual type
                    // reports the key attributes declared on its base as well as any it adds, and
                    // this result is the one kept.
                    primaryKeyCache.PrimaryKey = BuildPrimaryKey(oti.ActualType, oti);
                }

                // The info gets the cached key even when it is null.
                oti.SetPrimaryKey(primaryKeyCache.PrimaryKey);

                fillingStatus.Completed = true;
            }
            else
            {
                fillingStatus = statusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.PrimaryKeys);
            }
            // A found status may still be filled by another thread; a newly created one is already
            // completed.
            while (!fillingStatus.Completed)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Null in, null out. A type that is not an ORM type comes back unchanged. For an ORM type
        /// the info's ActualType is returned, which UpdateActualType moves to the most derived type
        /// registered so far.
        /// </summary>
        public Type GetActualType(Type type)
        {
            if (type == null)
            {
                return null;
            }

            var oti = TryGetAndRegisterOrmType(type);
            if (oti == null)
            {
                return type;
            }

            return oti.ActualType;
        }

        /// <summary>
        /// Returns the type that carries OrmTypeInfoAttribute. For Derived : Base with the
        /// attribute only on Base, the result is Base. Non-ORM types come back unchanged and null
        /// stays null.
        /// </summary>
        public Type GetOriginalType(Type type)
        {
            if (type == null)
            {
                return null;
            }

            var oti = TryGetAndRegisterOrmType(type);
            if (oti == null)
            {
                return type;
            }

            return oti.OriginalType;
        }

        /// <summary>
        /// For an IIsExtended type, the type of the property named by
        /// OrmConstants.OrmTypeExtendedPropertyName becomes ExtendedByType. For an IIsExtension
        /// type, the single property marked by IsExtensionProperty supplies ExtendedFromType and
        /// its property name; SingleOrDefault throws if more than one property is marked.
        /// </summary>
        private void CheckExtensionTypes(Type currentOrmType, OrmTypeInfo ormTypeInfo)
        {
            if (ormTypeInfo.ExtendedByType == null && typeof(IIsExtended).IsAssignableFrom(currentOrmType))
            {
                var extendedProperty = currentOrmType.GetProperty(OrmConstants.OrmTypeExtendedPropertyName);
                if (extendedProperty != null)
                {
                    ormTypeInfo.SetExtendedByType(extendedProperty.PropertyType);
                }
            }

            if (ormTypeInfo.ExtendedFromType == null && typeof(IIsExtension).IsAssignableFrom(currentOrmType))
            {
                var extensionProperty = currentOrmType.GetProperties().Where(t => IsExtensionProperty(t)).SingleOrDefault();
                if (extensionProperty != null)
                {
                    ormTypeInfo.SetExtendedFromType(extensionProperty.PropertyType);
                    ormTypeInfo.ExtendedFromTypePropertyName = extensionProperty.Name;
                }
            }
        }

        /// <summary>
        /// The property of an extension type that holds the type it extends; the generator marks it
        /// with OrmTypeIsExtendedFromPropertyAttribute.
        /// </summary>
        private static bool IsExtensionProperty(PropertyInfo propertyInfo)
        {
            return propertyInfo.GetCustomAttributes(typeof(OrmTypeIsExtendedFromPropertyAttribute), true).Length > 0;
        }

        /// <summary>
        /// Fields must be collected first, because BuildPrimaryKey and BuildForeignKeys look key
        /// fields up by name in oti.OrmFields and throw when a field is missing. Foreign keys are
        /// skipped for forced registrations, so navigation targets registered from BuildForeignKeys
        /// do not build their own foreign keys, and a cycle such as A to B to A ends there.
        /// </summary>
        private void CollectFieldsAndKeys(Type type, OrmTypeInfo oti, bool forceRegister, bool handleInheritedPropertiesAsSystemField)
        {
            CollectSystemFields(type, oti, handleInheritedPropertiesAsSystemField);
            SetPrimaryKeyIfMissing(type, oti);
            if (!forceRegister)
            {
                AddForeignKeys(type, oti);
            }
        }

        /// <summary>
        /// A key already set by an earlier registration or by FillPrimaryKeys is kept. A null
        /// result leaves the key unset, so the next registration tries again.
        /// </summary>
        private void SetPrimaryKeyIfMissing(Type type, OrmTypeInfo oti)
        {
            if (oti.PrimaryKey == null)
            {
                oti.SetPrimaryKey(BuildPrimaryKey(type, oti));
            }
        }

        /// <summary>
        /// Collects public properties, inherited ones included, with PrimaryKeyAttribute, keyed by
        /// ColumnOrder. Two properties with the same ColumnOrder make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private PrimaryKeyInfo BuildPrimaryKey(Type type, OrmTypeInfo oti)
        {
            Dictionary<int, MemberInfo> pkMembers = new Dictionary<int, MemberInfo>();
            foreach (var prop in type.GetProperties())
            {
                PrimaryKeyAttribute attPkDesp = (PrimaryKeyAttribute)Attribute.GetCustomAttribute(prop, typeof(PrimaryKeyAttribute), true);
                if (attPkDesp != null)
                {
                    pkMembers.Add(attPkDesp.ColumnOrder, prop);
                }
            }

            // A type without key attributes has no primary key.
            if (pkMembers.Count == 0)
            {
                return null;
            }

            var pkInfo = new PrimaryKeyInfo(type);
            // Fields are taken in ascending ColumnOrder: Tenant with order 1 and Id with order 2
            // give a key of Tenant then Id, whatever the declaration order.
            foreach (var item in pkMembers.OrderBy(t => t.Key).Select(t => t.Value))
            {
                // Each key property must already be an OrmField of the info; Single throws
                // InvalidOperationException when none has that name.
                var field = oti.OrmFields.Single(t => t.FieldName == item.Name);
                if (field == null)
                {
                    throw new Exception(string.Format("PrimaryKeyAttribute über Eigenschaft {0} in Typ {1} ohne OrmFieldAttribute verwendet.", item.Name, item.ReflectedType.Name));
                }
                pkInfo.Fields.Add(field);
            }
            return pkInfo;
        }

        /// <summary>
        /// Distinct because one info can sit under several type keys.
        /// </summary>
        public IEnumerable<OrmTypeInfo> OrmTypeInfos
        {
            get
            {
                return completedTypeInfos.Values.Distinct();
            }
        }

        /// <summary>
        /// Adds scalar foreign keys from the original type and, when it differs by
        /// assembly-qualified name, from the actual type. It then adds collection foreign keys from
        /// the same two types.
        /// </summary>
        internal void FillForeignKeys(OrmTypeInfo oti)
        {
            while (foreignKeysCaller != null && foreignKeysCaller != Thread.CurrentThread)
            {
                Thread.Sleep(10);
            }

            var statusesForThisType = fillingStatuses
                            .Where(t => t.OrmTypeInfo == oti && t.Status == OrmTypeInfoFillingEnum.ForeignKeys)
                            .ToList();
            var fillingStatus = new OrmTypeInfoFillingStatus();
            if (statusesForThisType.Count == 0)  //type not registered...
            {
                fillingStatus.OrmType = oti.OriginalType;
                fillingStatus.Completed = false;
                fillingStatus.Status = OrmTypeInfoFillingEnum.ForeignKeys;
                // Records the filling thread so that a caller on that same thread leaves the wait
                // loop below instead of waiting for itself.
                fillingStatus.FillingThread = Thread.CurrentThread;

                fillingStatuses.Add(fillingStatus);

                if (oti.OriginalType != null)
                {
                    AddForeignKeys(oti.OriginalType, oti);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    AddForeignKeys(oti.ActualType, oti);
                }

                if (oti.OriginalType != null)
                {
                    AddCollectionForeignKeys(oti.OriginalType, oti);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    AddCollectionForeignKeys(oti.ActualType, oti);
                }

                fillingStatus.Completed = true;
            }
            else
            {
                fillingStatus = statusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.ForeignKeys);
            }
            // Other threads wait in 10 ms steps until the status completes; the filling thread
            // breaks out immediately.
            while (!fillingStatus.Completed)
            {
                if (fillingStatus.FillingThread == Thread.CurrentThread)
                {
                    break;
                }
                Thread.Sleep(10);
            }

        }

        /// <summary>
        /// Each built key is merged into foreignKeyCache by MyType and navigation member name and
        /// type. An existing cached instance gets the new field lists, and the info receives the
        /// cached instance unless it already has a key with that navigation member name.
        /// </summary>
        private void AddForeignKeys(Type type, OrmTypeInfo oti)
        {
            {
                foreach (var foreignKeyInfo in BuildForeignKeys(type, oti))
                {
                    var foreignKeyInfoCached = foreignKeyCache.FirstOrDefault(t => t.MyType == foreignKeyInfo.MyType && t.NavigationMember.Name == foreignKeyInfo.NavigationMember.Name && t.NavigationMember.Type == foreignKeyInfo.NavigationMember.Type);
                    if (foreignKeyInfoCached == null)
                    {
                        foreignKeyInfoCached = foreignKeyInfo;
                        foreignKeyCache.Add(foreignKeyInfoCached);
                    }
                    else
                    {
                        foreignKeyInfoCached.Fields = foreignKeyInfo.Fields;
                        foreignKeyInfoCached.NavigationKeyFields = foreignKeyInfo.NavigationKeyFields;
                    }

                    // The check is by navigation member name only, so a key built from the actual
                    // type does not replace one with the same name taken from the original type.
                    if (!oti.ForeignKeys.Any(t => t.NavigationMember.Name == foreignKeyInfoCached.NavigationMember.Name))
                    {
                        oti.ForeignKeys.Add(foreignKeyInfoCached);
                    }
                }
            }
        }

        /// <summary>
        /// Same merge into foreignKeyCache and the info as AddForeignKeys, applied to collection
        /// keys.
        /// </summary>
        private void AddCollectionForeignKeys(Type type, OrmTypeInfo oti)
        {
            {
                foreach (var foreignKeyInfo in BuildCollectionForeignKeys(type, oti))
                {
                    var foreignKeyInfoCached = foreignKeyCache.FirstOrDefault(t => t.MyType == foreignKeyInfo.MyType && t.NavigationMember.Name == foreignKeyInfo.NavigationMember.Name && t.NavigationMember.Type == foreignKeyInfo.NavigationMember.Type);
                    if (foreignKeyInfoCached == null)
                    {
                        foreignKeyInfoCached = foreignKeyInfo;
                        foreignKeyCache.Add(foreignKeyInfoCached);
                    }
                    else
                    {
                        foreignKeyInfoCached.Fields = foreignKeyInfo.Fields;
                        foreignKeyInfoCached.NavigationKeyFields = foreignKeyInfo.NavigationKeyFields;
                    }

                    if (!oti.ForeignKeys.Any(t => t.NavigationMember.Name == foreignKeyInfoCached.NavigationMember.Name))
                    {
                        oti.ForeignKeys.Add(foreignKeyInfoCached);
                    }
                }
            }
        }

        /// <summary>
        /// Groups ForeignKeyAttribute entries on the type's public members by NavigationProperty
        /// name. Each group becomes one ForeignKeyInfo whose Fields are the attributed members in
        /// ColumnOrder. A ColumnOrder used twice in one group makes Dictionary.Add throw.
        /// </summary>
        private IList<ForeignKeyInfo> BuildForeignKeys(Type type, OrmTypeInfo oti)
        {
            Dictionary<MemberInfo, Dictionary<int, ForeignKeyFieldPair>> fks = new Dictionary<MemberInfo, Dictionary<int, ForeignKeyFieldPair>>();
            foreach (MemberInfo mi in type.GetMembers())
            {
                foreach (object foreignKeyAtt in mi.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                    var foreignKeyAttribute = foreignKeyAtt as ForeignKeyAttribute;

                    // Groups are found by the navigation member's name; for a missing name
                    // FirstOrDefault yields a default pair whose Value is null.
                    var fk = fks.FirstOrDefault(t => t.Key.Name == foreignKeyAttribute.NavigationProperty).Value;
                    if (fk == null)
                    {
                        // The navigation member is resolved once per name and used as the group
                        // key.
                        var navigationProp = MemberHelper.GetMemberInfoByName(type, foreignKeyAttribute.NavigationProperty);
                        fk = new Dictionary<int, ForeignKeyFieldPair>();
                        fks.Add(navigationProp, fk);
                    }

                    // Every attributed member must already be an OrmField of the info; Single
                    // throws when it is not.
                    var field = oti.OrmFields.Single(t => t.FieldName == mi.Name);
                    if (field == null)
                    {
                        throw new Exception(string.Format("ForeignKeyAttribute über Eigenschaft {0} in Typ {1} ohne OrmFieldAttribute verwendet.", mi.Name, mi.ReflectedType.Name));
                    }
                    var fieldPair = new ForeignKeyFieldPair();
                    fieldPair.SetField(field);
                    fieldPair.SetColumnName(foreignKeyAttribute.ForeignColumn);
                    fk.Add(foreignKeyAttribute.ColumnOrder, fieldPair);
                }
            }

            var fKeyInfos = new List<ForeignKeyInfo>();
            foreach (var fk in fks)
            {
                var pi = fk.Key;
                // The navigation target type comes from a property or a field, whichever the
                // member is.
                var navigationType = pi.MemberType == MemberTypes.Property ? ((PropertyInfo)pi).PropertyType : ((FieldInfo)pi).FieldType;
                var fKey = new ForeignKeyInfo(pi.Name, navigationType);
                
                bool typeHasIdFields = false;
                foreach (var fkFields in fk.Value.OrderBy(t => t.Key).Select(t => t.Value))
                {
                    fKey.Fields.Add(fkFields.GetField());
                    // With a ForeignColumn, the target type is registered in forced mode and its
                    // field with that name becomes the matching navigation key field. A name the
                    // target does not have throws.
                    if (!string.IsNullOrEmpty(fkFields.GetColumnName()))
                    {
                        typeHasIdFields = true;
                        var navigationField = this.TryGetAndRegisterOrmType(navigationType, true, false).OrmFields.FirstOrDefault(t => t.FieldName == fkFields.GetColumnName());
                        if (navigationField != null)
                        {
                            if (fKey.NavigationKeyFields == null)
                            {
                                fKey.NavigationKeyFields = new List<OrmField>();
                            }
                            fKey.NavigationKeyFields.Add(navigationField);
                        }
                        else
                        {
                            throw new Exception(string.Format("In Typ {0} wurde Datenbankfelld '{1}' in 'ForeignKeyAttribute' angegeben, welches im Fremdfeld nicht gefunden werden konnte.", fKey.NavigationMember.Type.Name, fkFields.GetColumnName()));
                        }
                    }
                }

                fKey.NavigationMember.SetDisplayName(string.Format("#{0} -> {1}->{2}", oti.ActualType.Name, fKey.NavigationMember.Type.Name, pi.Name));
                fKey.NavigationMember.SetDisplayName(Language.LanguageManager.GetDisplayName(pi));
                // MyType is the scanned type, original or actual, and it is part of the
                // foreignKeyCache match, so keys from the original and the actual type are cached
                // separately.
                fKey.MyType = type;
                fKey.MyField = pi.Name;

                // If no member of the group names a ForeignColumn, the target's primary key fields
                // are used. Example: Order.CustomerId marked for navigation Customer without a
                // column gives Fields [CustomerId] and NavigationKeyFields equal to Customer's key
                // fields.
                if (!typeHasIdFields)
                {
                    fKey.NavigationKeyFields = TryGetAndRegisterOrmType(navigationType, true, false).PrimaryKey.Fields;
                }

                fKeyInfos.Add(fKey);
            }

            return fKeyInfos;
        }

        /// <summary>
        /// Builds keys for collection properties marked with CollectionForeignKeyAttribute by
        /// mirroring a key the child type already holds back to this type. A property with no such
        /// child key produces no entry.
        /// </summary>
        private IList<ForeignKeyInfo> BuildCollectionForeignKeys(Type type, OrmTypeInfo oti)
        {
            var fKeyInfos = new List<ForeignKeyInfo>();
            foreach (MemberInfo mi in type.GetMembers())
            {
                foreach (object foreignKeyAtt in mi.GetCustomAttributes(typeof(CollectionForeignKeyAttribute), true))
                {
                    var foreignKeyAttribute = foreignKeyAtt as CollectionForeignKeyAttribute;

                    Type childType = null;
                    // For a generic property type the first type argument is the child, so
                    // List<OrderLine> gives OrderLine; otherwise the property type itself is used.
                    if (((PropertyInfo)mi).PropertyType.GetGenericArguments().HasAny())
                    {
                        childType = ((PropertyInfo)mi).PropertyType.GetGenericArguments()[0];
                    }
                    else
                    {
                        childType = ((PropertyInfo)mi).PropertyType;
                    }
                    // The child is registered in forced mode, so only the foreign keys its info
                    // already holds are searched.
                    var foreignOrmType = this.TryGetAndRegisterOrmType(childType, true, false);

                    ForeignKeyInfo fKeyForeign = null;
                    if (foreignKeyAttribute.NavigationProperty != null)
                    {
                        // A child key matches when its navigation type is this type or a base of
                        // it. When the attribute names a NavigationProperty, the child key must
                        // also come from that child member.
                        fKeyForeign = foreignOrmType.ForeignKeys.FirstOrDefault(t => t.NavigationMember.Type.IsAssignableFrom(type) && t.MyField == foreignKeyAttribute.NavigationProperty);
                    }
                    else
                    {
                        fKeyForeign = foreignOrmType.ForeignKeys.FirstOrDefault(t => t.NavigationMember.Type.IsAssignableFrom(type));
                    }
                    if (fKeyForeign != null)
                    {

                        // The sides are swapped. If OrderLine.Order has Fields [OrderId] and
                        // NavigationKeyFields [Order.Id], then Order.Lines gets Fields [Id],
                        // NavigationKeyFields [OrderId] and IsCollection true, with a navigation
                        // name such as "#Order -> OrderLine->Lines".
                        ForeignKeyInfo fKeyCurrent = new ForeignKeyInfo(string.Format("#{0} -> {1}->{2}", oti.ActualType.Name, foreignOrmType.ActualType.Name, mi.Name), foreignOrmType.ActualType);
                        fKeyCurrent.NavigationMember.SetDisplayName(Language.LanguageManager.GetDisplayName(mi));
                        fKeyCurrent.Fields = fKeyForeign.NavigationKeyFields;
                        fKeyCurrent.NavigationKeyFields = fKeyForeign.Fields;

                        fKeyCurrent.MyField = mi.Name;
                        fKeyCurrent.MyType = oti.ActualType;

                        fKeyCurrent.IsCollection = true;

                        // Removes duplicates only within this call; AddCollectionForeignKeys also
                        // checks against the info's existing keys.
                        if (!fKeyInfos.Any(t => t.NavigationMember.Name == fKeyCurrent.NavigationMember.Name))
                        {
                            fKeyInfos.Add(fKeyCurrent);
                        }
                    }
                }
            }

            return fKeyInfos;
        }

        /// <summary>
        /// Empties every cache, status list and dictionary; foreignKeysCaller and CompilationId are
        /// left as they are. Later lookups create new infos, so infos handed out before this are no
        /// longer returned.
        /// </summary>
        public void ClearCache()
        {
            this.foreignKeyCache.Clear();
            this.primaryKeyCaches.Clear();
            this.fieldCaches.Clear();
            typeInfos.Clear();
            completedTypeInfos.Clear();
            databaseTypeInfos.Clear();
            fillingStatuses.Clear();
            typesByOrmTypeDescriptor.Clear();
        }

        /// <summary>
        /// Inherit is false, so the attribute counts only on the exact type. The base-chain walk in
        /// TryGetOrmTypeOriginalTypeInfo decides which ancestor supplies it.
        /// </summary>
        private TAttribute GetTypeAttribute<TAttribute>(Type type) where TAttribute : Attribute
        {
            return (TAttribute)Attribute.GetCustomAttribute(type, typeof(TAttribute), false);
        }

        /// <summary>
        /// Throwing variant for callers that require an ORM type.
        /// </summary>
        private OriginalTypeInfo GetOrmTypeOriginalTypeInfo(Type type)
        {
            var oriTypeInfo = this.TryGetOrmTypeOriginalTypeInfo(type);
            if (oriTypeInfo == null)
            {
                throw new Exception("No OrmTypeAttribute in OrmType (or base types) '" + type.FullName + "' found.");
            }
            return oriTypeInfo;
        }

        /// <summary>
        /// Walks from the type up through its base types and stops at the first one with the
        /// attribute. For C : B : A with the attribute on both A and B, the result is built from B.
        /// </summary>
        private OriginalTypeInfo TryGetOrmTypeOriginalTypeInfo(Type type)
        {
            OriginalTypeInfo oriTypeInfo = null;
            for (var t = type; oriTypeInfo == null && t != null; t = t.BaseType)
            {
                var att = this.GetTypeAttribute<OrmTypeInfoAttribute>(t);
                if (att != null)
                {
                    oriTypeInfo = CreateOriginalTypeInfo(t, att);
                }
            }

            return oriTypeInfo;
        }

        /// <summary>
        /// An attribute without OrmTypeName falls back to the type's full name. When the attribute
        /// is an EntityAttribute, its display group, persistence flag and table name are copied as
        /// well.
        /// </summary>
        private static OriginalTypeInfo CreateOriginalTypeInfo(Type type, OrmTypeInfoAttribute att)
        {
            var oriTypeInfo = new OriginalTypeInfo();
            oriTypeInfo.Type = type;
            if (string.IsNullOrEmpty(att.OrmTypeName))
            {
                oriTypeInfo.OrmTypeName = type.FullName;
            }
            else
            {
                oriTypeInfo.OrmTypeName = att.OrmTypeName;
            }

            var attE = att as EntityAttribute;
            if (attE != null)
            {
                oriTypeInfo.SetIsEntity(true);
                oriTypeInfo.SetEntityDisplayGroup(attE.DisplayGroup);
                oriTypeInfo.SetEntityIsPersistent(attE.IsPersistent);
                oriTypeInfo.SetEntityTableName(attE.TableName);
            }

            return oriTypeInfo;
        }

        /// <summary>
        /// The field case is tested first; any member that is neither a field nor a property
        /// throws.
        /// </summary>
        private Type GetTypeFromMember(MemberInfo node)
        {
            if ((node.MemberType & MemberTypes.Field) == MemberTypes.Field)
            {
                return ((FieldInfo)node).FieldType;
            }
            if ((node.MemberType & MemberTypes.Property) == MemberTypes.Property)
            {
                return ((PropertyInfo)node).PropertyType;
            }

            throw new Exception("MemberInfo is no field or property");
        }

        /// <summary>
        /// OriginalType is the attribute-carrying type and ActualType is the requested type.
        /// Description and display name come from the requested type, the descriptor is built from
        /// the ORM name, and entity settings are copied only for entities.
        /// </summary>
        private OrmTypeInfo CreateOrmTypeInfo(Type type, OriginalTypeInfo oriTypeInfo)
        {
            OrmTypeInfo oti = null;
            {
                oti = new OrmTypeInfo(this);
                oti.SetOrmTypeName(oriTypeInfo.OrmTypeName);
                oti.OrmTypeDescriptor = TypeLoadKey.ForOrmTypeName(oti.OrmTypeName).ToString();
                oti.SetOriginalType(oriTypeInfo.Type);
                oti.SetActualType(type);

                oti.SetDescription(GetDescription(type));
                oti.SetDisplayName(GetDisplayName(type));

                oti.SetIsEntity(oriTypeInfo.IsEntity);
                if (oriTypeInfo.IsEntity)
                {
                    oti.SetDisplayGroup(oriTypeInfo.EntityDisplayGroup);
                    oti.SetIsPersistent(oriTypeInfo.EntityIsPersistent);
                    oti.SetTableName(oriTypeInfo.EntityTableName);
                }
            }

            return oti;
        }

        private Language.Objects.ILocalizedString GetDescription(Type type)
        {
            return Language.LanguageManager.GetDescription(type);
        }

        private Language.Objects.ILocalizedString GetDisplayName(Type type)
        {
            return Language.LanguageManager.GetDisplayName(type);
        }

        /// <summary>
        /// Keeps ActualType on the most derived type seen. With actual Base, registering Derived
        /// sets it to Derived and clears foreign keys through SetForeignKeys(null); registering
        /// Base again afterwards changes nothing; registering an unrelated sibling DerivedB throws.
        /// </summary>
        private void UpdateActualType(Type type, OrmTypeInfo dest)
        {
            if (!type.IsAssignableFrom(dest.ActualType))
            {
                if (dest.ActualType.IsAssignableFrom(type))
                {
                    dest.SetActualType(type);
                    dest.SetForeignKeys(null);
                }
                else
                {
                    throw new Exception(string.Format("ORM-Klasse mit verschiedenen Datenbank-Typen('{0}', '{1}') im ORM-Typ '{2}' erkannt.\r\nEs ist nicht zulässig Ableitungen des ORM-Typens mit weiteren Datenbank-Typen zu verwenden. Vielmehr ist der ORM-Typs als Datenbank-Typ-Ableitung aller neuen Datenbank-Typen ist anzulegen.\r\n\r\nType-ExtendedBy\r\nType-ExtendedFrom", dest.ActualType.FullName, type.FullName, dest.OrmTypeName));
                }
            }
        }

        /// <summary>
        /// Holds one ForeignKeyAttribute entry while BuildForeignKeys groups keys. Field is the
        /// local OrmField, and the column name, when not empty, is the target field it maps to;
        /// otherwise the target's primary key is used.
        /// </summary>
        private sealed class ForeignKeyFieldPair
        {
            private string columnName;
            private OrmField field;

            public string GetColumnName()
            {
                return columnName;
            }

            public void SetColumnName(string value)
            {
                columnName = value;
            }

            public OrmField GetField()
            {
                return field;
            }

            public void SetField(OrmField value)
            {
                field = value;
            }
        }
    }
}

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
        /// Readers that need finished data use tsore_byType_done instead.
        /// </summary>
        private Dictionary<Type, OrmTypeInfo> tsore_byType = new Dictionary<Type, OrmTypeInfo>();   //is growing prozess, while filling... ....
        /// <summary>
        /// Only types whose registration ran to the end without forceRegister are stored here.
        /// Several keys can point to the same OrmTypeInfo, so readers of Values apply Distinct.
        /// </summary>
        private Dictionary<Type, OrmTypeInfo> tsore_byType_done = new Dictionary<Type, OrmTypeInfo>();
        /// <summary>
        /// Maps a database type to the OrmTypeInfo of its ORM type. An entry is only added when
        /// that info had no DatabaseType yet, so each info gets at most one database type.
        /// </summary>
        private Dictionary<Type, OrmTypeInfo> tsore_byDatabaseType = new Dictionary<Type, OrmTypeInfo>();

        private List<OrmTypeInfoFieldCache> tsore_fields = new List<OrmTypeInfoFieldCache>();
        private List<OrmTypeInfoPrimaryKeyCache> tsore_primaryKeys = new List<OrmTypeInfoPrimaryKeyCache>();

        private List<ForeignKeyInfo> tsore_foreignKeys = new List<ForeignKeyInfo>();

        /// <summary>
        /// Each entry marks one filling phase (OrmType, Fields, PrimaryKeys or ForeignKeys) for one
        /// type. Waiting callers poll its Completed flag.
        /// </summary>
        private List<OrmTypeInfoFillingStatus> tsore_fillingStatus = new List<OrmTypeInfoFillingStatus>();

        private Dictionary<string, Type> tsore_ormTypeDescriptor_type = new Dictionary<string, Type>();

        /// <summary>
        /// In the shown code this field is only read: FillForeignKeys waits while it names a thread
        /// other than the current one.
        /// </summary>
        private Thread tsore_foreignKeysCaller;

        private string tsore_compilationId;
        public string CompilationId
        {
            get { return tsore_compilationId; }
            set
            {
                tsore_compilationId = value;
            }
        }

        public OrmTypeInfo ForceRegisterOrmType(Type ormType, bool handleInheritedPropertiesAsSystemField)
        {
            return TryGetAndRegisterOrmType(ormType, false, handleInheritedPropertiesAsSystemField);
        }
        public OrmTypeInfo ForceRegisterOrmType(Type ormType)
        {
            return TryGetAndRegisterOrmType(ormType, false, false);
        }

        public OrmTypeInfo TryGetOrmInfoByDatabaseType(Type ormType)
        {
            OrmTypeInfo oti;
            tsore_byDatabaseType.TryGetValue(ormType, out oti);
            return oti;
        }

        /// <summary>
        /// Links a database type to the already finished ORM type found through its
        /// OrmTypeInfoAttribute. Returns null when neither the type nor any base type carries that
        /// attribute.
        /// </summary>
        public OrmTypeInfo RegisterDatabaseTypes(Type ormType)
        {
            OrmTypeInfo oti;
            if (!tsore_byDatabaseType.TryGetValue(ormType, out oti))
            {
                var temp = Tsore_TryGetOrmTypeOriginalTypeInfo(ormType);
                if (temp != null)
                {
                    // The lookup covers finished types only. If the ORM type has not been
                    // registered to completion, this returns null.
                    var oti2 = GetOrmTypeInfoByOrmTypeName(temp.OrmTypeName);

                    // The first database type to arrive wins. A later one gets the existing info
                    // back, but it is never added to the map.
                    if (oti2.DatabaseType == null)
                    {
                        oti2.SetDatabaseType(ormType);
                        tsore_byDatabaseType.Add(ormType, oti2);
                    }

                    return oti2;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return oti;
            }
        }

        /// <summary>
        /// Public entry point. Returns null for types without an OrmTypeInfoAttribute in their
        /// hierarchy instead of throwing, and registers the type if that has not been done yet.
        /// </summary>
        public OrmTypeInfo TryGetAndRegisterOrmType(Type ormType)
        {
            if (ormType == null)
            {
                throw new ArgumentNullException("ormType");
            }
            // A runtime-generated proxy is resolved to the entity class it derives from. Metadata
            // is therefore keyed on the entity, not on the proxy.
            if (ormType.FullName.Contains("_Proxy"))
            {
                ormType = ormType.BaseType;
            }

            OrmTypeInfo oti = null;
            // Database types are resolved first. A type found in either map is returned without
            // being registered again.
            if (!tsore_byDatabaseType.TryGetValue(ormType, out oti) && !tsore_byType_done.TryGetValue(ormType, out oti))
            {
                if (Tsore_TryGetOrmTypeOriginalTypeInfo(ormType) == null)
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
        /// Turns a descriptor made by GetOrmTypeDescriptor back into a type. ORM-name descriptors
        /// only resolve for types that have finished registering; otherwise the result is null.
        /// </summary>
        public Type GetTypeFromOrmTypeDescriptor(string ormTypeDescriptor)
        {
            Type t = null;
            if (!tsore_ormTypeDescriptor_type.TryGetValue(ormTypeDescriptor, out t))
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
        /// ORM types are described by their ORM type name, so the descriptor stays valid when the
        /// actual type changes. Any other type is described by its fully qualified name.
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
        /// Core registration. With forceRegister the type gets its fields and primary key, but its
        /// foreign keys are skipped and it is not marked as done. Foreign-key resolution relies on
        /// this to register target types without recursing into their own foreign keys, which would
        /// loop on cyclic references.
        /// </summary>
        private OrmTypeInfo TryGetAndRegisterOrmType(Type ormType, bool forceRegister, bool handleInheritedPropertiesAsSystemField)
        {
            {
                OrmTypeInfo oti = null;
                // With handleInheritedPropertiesAsSystemField the done cache is bypassed on
                // purpose, so that inherited members are added to an already finished type.
                if (!handleInheritedPropertiesAsSystemField && tsore_byType_done.TryGetValue(ormType, out oti))
                {
                    return oti;
                }
                {
                    OriginalTypeInfo oriTypeInfo = Tsore_GetOrmTypeOriginalTypeInfo(ormType);

                    var fillingStatus = new OrmTypeInfoFillingStatus();

                    // First look for a status of the OrmType phase keyed on this exact type. If
                    // there is none, look for one whose original type has the same
                    // assembly-qualified name, so derived or database types share the status of
                    // their ORM type. The later phases (fields, keys) are keyed on the original
                    // type too, and do not count as a registration of it.
                    var TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                        .Where(t => t.OrmType == ormType && t.Status == OrmTypeInfoFillingEnum.OrmType)
                        .ToList();
                    if (TEMP_allFillingStatusesForThisType.Count == 0)
                    {
                        TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                            .Where(t => ormType.AssemblyQualifiedName == t.OriginalOrmType?.AssemblyQualifiedName && t.Status == OrmTypeInfoFillingEnum.OrmType)
                            .ToList();
                    }

                    if (TEMP_allFillingStatusesForThisType.Count == 0)  //type not registered...
                    {
                        fillingStatus.OrmType = ormType;
                        fillingStatus.Completed = false;
                        fillingStatus.Status = OrmTypeInfoFillingEnum.OrmType;
                        tsore_fillingStatus.Add(fillingStatus);

                        // An info created earlier for the same original type is reused, so one ORM
                        // type never gets two OrmTypeInfo objects.
                        oti = tsore_byType.Values.FirstOrDefault(t => t.OriginalType == ormType);
                        if (oti == null)
                        {
                            oti = Tsore_Register(ormType, oriTypeInfo);

                            tsore_byType.Add(ormType, oti);
                        }
                        else //eigentlich wäre es besser wenn man solche anderszustände verhindern würde.......
                        {
                            //remoing previously loaded failing filling statuses
                            foreach (var item in tsore_fillingStatus
                                .Where(t =>
                                t.OrmType == ormType &&
                                t.OrmTypeInfo != oti)
                                .ToList())
                            {
                                tsore_fillingStatus.Remove(item);
                            }

                            // Types marked IDoNotUpdateOrmType never change the ActualType of an
                            // existing info.
                            if (!typeof(IDoNotUpdateOrmType).IsAssignableFrom(ormType))
                            {
                                Tsore_AddOrmTypeAssembly(ormType, oti);
                            }
                        }

                        fillingStatus.OrmTypeInfo = oti;
                    }
                    else  //type already registered, waiting for completed status...
                    {
                        // Reuses the status that another registration of the same ORM type
                        // started. The info is shared; only the status is looked up.
                        fillingStatus = TEMP_allFillingStatusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.OrmType);
                        if (!typeof(IDoNotUpdateOrmType).IsAssignableFrom(ormType))
                        {
                            Tsore_AddOrmTypeAssembly(ormType, fillingStatus.OrmTypeInfo);
                        }

                        if (!tsore_byType.ContainsKey(ormType))
                        {
                            tsore_byType.Add(ormType, fillingStatus.OrmTypeInfo);
                        }
                    }

                    // Extension links are read before fields and keys. Each side is only set while
                    // it is still null, so the first type that declares it keeps it.
                    Tsore_CheckExtensionTypes(ormType, fillingStatus.OrmTypeInfo);

                    Tsore_FieldsAndKeys(ormType, fillingStatus.OrmTypeInfo, forceRegister, handleInheritedPropertiesAsSystemField);

                    // Only a full registration marks the status as completed and publishes the
                    // type in the done cache. Threads polling in Tsore_TryGetOrmTypeInfo keep
                    // waiting on forced registrations.
                    if (!forceRegister)
                    {
                        fillingStatus.Completed = true;
                        // A re-fill with inherited fields replaces the existing done entry;
                        // without this removal, Add would throw on the duplicate key.
                        if (handleInheritedPropertiesAsSystemField && tsore_byType_done.ContainsKey(ormType))
                        {
                            tsore_byType_done.Remove(ormType);
                        }

                        tsore_byType_done.Add(ormType, fillingStatus.OrmTypeInfo);
                    }

                    return fillingStatus.OrmTypeInfo;
                }
            }
        }

        /// <summary>
        /// Blocks, polling every 10 ms, until the type's OrmType phase is completed. Returns null
        /// right away for types that have no status.
        /// </summary>
        internal OrmTypeInfo Tsore_TryGetOrmTypeInfo(Type ormtype)
        {
            OrmTypeInfoFillingStatus fillStatus = Tsore_GetOrmTypeInfoFillingStatus(ormtype);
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
        /// Returns the info without waiting, even while it is still being filled. Fields and keys
        /// may be incomplete.
        /// </summary>
        public OrmTypeInfo GetIncompleteOrmTypeInfoForType(Type type)
        {
            var fillStatus = Tsore_GetOrmTypeInfoFillingStatus(type);
            if (fillStatus != null)
            {
                return fillStatus.OrmTypeInfo;
            }

            return null;
        }

        /// <summary>
        /// Returns the OrmType-phase status of a type, or null. If the type has no status of its
        /// own, it falls back to the status of its original ORM type found through the attribute
        /// walk.
        /// </summary>
        private OrmTypeInfoFillingStatus Tsore_GetOrmTypeInfoFillingStatus(Type type)
        {
            var TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                        .Where(t => t.OrmType == type)
                        .ToList();

            if (TEMP_allFillingStatusesForThisType.Count == 0)
            {
                var originalTypeInfo = Tsore_TryGetOrmTypeOriginalTypeInfo(type);
                if (originalTypeInfo == null)
                {
                    return null;
                }

                TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                .Where(t => originalTypeInfo.Type == t.OriginalOrmType)
                .ToList();
            }

            var fillingStatus = new OrmTypeInfoFillingStatus();

            if (TEMP_allFillingStatusesForThisType.Count == 0)
            {
                return null;
            }
            fillingStatus = TEMP_allFillingStatusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.OrmType);

            return fillingStatus;
        }

        /// <summary>
        /// Distinct is needed because several keys share one info. If two different infos carry the
        /// same name, SingleOrDefault throws.
        /// </summary>
        public OrmTypeInfo GetOrmTypeInfoByOrmTypeName(string ormTypeName)
        {
            return tsore_byType_done.Values.Where(t => t.OrmTypeName == ormTypeName).Distinct().SingleOrDefault();
        }

        /// <summary>
        /// Fills fields once per info. Later callers take the existing Fields status and wait until
        /// it is completed.
        /// </summary>
        internal void FillOrmFields(OrmTypeInfo oti)
        {
            var TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                       .Where(t => t.OrmTypeInfo == oti && t.Status == OrmTypeInfoFillingEnum.Fields)
                       .ToList();
            var fillingStatus = new OrmTypeInfoFillingStatus();
            if (TEMP_allFillingStatusesForThisType.Count == 0)  //type not registered...
            {
                fillingStatus.OrmType = oti.OriginalType;
                fillingStatus.Completed = false;
                fillingStatus.Status = OrmTypeInfoFillingEnum.Fields;

                tsore_fillingStatus.Add(fillingStatus);
                if (oti.OriginalType != null)
                {
                    Tsore_Fields(oti.OriginalType, oti, false);
                }

                // When the actual type differs from the original one, its members are added too.
                // Names already present are skipped, so original members keep their entries.
                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    Tsore_Fields(oti.ActualType, oti, false);
                }

                fillingStatus.Completed = true;
            }
            else
            {
                fillingStatus = TEMP_allFillingStatusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.Fields);
            }
            while (!fillingStatus.Completed)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Collects members marked with SystemFieldAttribute. Field objects are cached per ORM type
        /// name, so every type that maps to the same name shares one field instance.
        /// </summary>
        private void Tsore_Fields(Type type, OrmTypeInfo oti, bool handleInheritedPropertiesAsSystemField)
        {
            var TEMP_ormTypeFields = tsore_fields.FirstOrDefault(t => t.OrmTypeInfo.OrmTypeName == oti.OrmTypeName);
            if (TEMP_ormTypeFields == null)
            {
                TEMP_ormTypeFields = new OrmTypeInfoFieldCache();
                TEMP_ormTypeFields.OrmTypeInfo = oti;
                tsore_fields.Add(TEMP_ormTypeFields);
            }

            foreach (var member in type.GetMembers())
            {
                if (member.GetCustomAttributes(typeof(SystemFieldAttribute), true).HasAny())
                {
                    var TEMP_ormField = TEMP_ormTypeFields.OrmFields.FirstOrDefault(t => t.FieldName == member.Name);
                    if (TEMP_ormField == null)
                    {
                        TEMP_ormField = new SystemField();
                        TEMP_ormField.Type = Tsore_GetTypeFromMember(member);
                        TEMP_ormField.Description = Language.LanguageManager.GetDescription(member);
                        TEMP_ormField.DisplayName = Language.LanguageManager.GetDisplayName(member);
                        TEMP_ormField.SetOrmTypeInfo(oti);
                        TEMP_ormField.FieldName = member.Name;

                        TEMP_ormTypeFields.OrmFields.Add(TEMP_ormField);
                    }
                    if (member.GetCustomAttributes(typeof(IsManuallyEnteredAttribute), true).HasAny())
                    {
                        TEMP_ormField.IsManuallyEntered = true;
                    }
                    // The name check stops a second field of the same name, for example one
                    // declared on both the actual and the original type.
                    if (!oti.OrmFields.Contains(TEMP_ormField) && !oti.OrmFields.Any(t => t.FieldName == TEMP_ormField.FieldName))
                    {
                        oti.OrmFields.Add(TEMP_ormField);
                    }
                }
            }

            // The inherited pass calls the two-argument overload. Base-class members are therefore
            // taken by their type, not by attribute.
            if (handleInheritedPropertiesAsSystemField && type.BaseType != null)
            {
                Tsore_Fields(type.BaseType, oti);
            }
        }

        /// <summary>
        /// Treats every public field or property of a value type (including enums and primitives)
        /// or of type string as a field. Reference-typed members such as navigation properties are
        /// left out.
        /// </summary>
        private void Tsore_Fields(Type type, OrmTypeInfo oti)
        {
            var TEMP_ormTypeFields = tsore_fields.FirstOrDefault(t => t.OrmTypeInfo.OrmTypeName == oti.OrmTypeName);
            if (TEMP_ormTypeFields == null)
            {
                TEMP_ormTypeFields = new OrmTypeInfoFieldCache();
                TEMP_ormTypeFields.OrmTypeInfo = oti;
                tsore_fields.Add(TEMP_ormTypeFields);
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

                        var TEMP_ormField = TEMP_ormTypeFields.OrmFields.FirstOrDefault(t => t.FieldName == member.Name);
                        if (TEMP_ormField == null)
                        {
                            TEMP_ormField = new SystemField();
                            TEMP_ormField.Type = Tsore_GetTypeFromMember(member);
                            TEMP_ormField.Description = Language.LanguageManager.GetDescription(member);
                            TEMP_ormField.DisplayName = Language.LanguageManager.GetDisplayName(member);
                            TEMP_ormField.SetOrmTypeInfo(oti);
                            TEMP_ormField.FieldName = member.Name;

                            TEMP_ormTypeFields.OrmFields.Add(TEMP_ormField);
                        }
                        if (member.GetCustomAttributes(typeof(IsManuallyEnteredAttribute), true).HasAny())
                        {
                            TEMP_ormField.IsManuallyEntered = true;
                        }
                        if (!oti.OrmFields.Contains(TEMP_ormField) && !oti.OrmFields.Any(t => t.FieldName == TEMP_ormField.FieldName))
                        {
                            oti.OrmFields.Add(TEMP_ormField);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the primary key once per info and caches it in tsore_primaryKeys. If the actual
        /// type differs from the original type and also declares keys, its key overwrites the
        /// original one.
        /// </summary>
        internal void FillPrimaryKeys(OrmTypeInfo oti)
        {
            var TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                       .Where(t => t.OrmTypeInfo == oti && t.Status == OrmTypeInfoFillingEnum.PrimaryKeys)
                       .ToList();
            var fillingStatus = new OrmTypeInfoFillingStatus();

            if (TEMP_allFillingStatusesForThisType.Count == 0)  //type not registered...
            {
                fillingStatus.OrmType = oti.OriginalType;
                fillingStatus.Completed = false;
                fillingStatus.Status = OrmTypeInfoFillingEnum.PrimaryKeys;

                tsore_fillingStatus.Add(fillingStatus);

                var TEMP_primaryKey = tsore_primaryKeys.FirstOrDefault(t => t.OrmTypeInfo == oti);
                if (TEMP_primaryKey == null)
                {
                    TEMP_primaryKey = new OrmTypeInfoPrimaryKeyCache();
                    TEMP_primaryKey.OrmTypeInfo = oti;
                    tsore_primaryKeys.Add(TEMP_primaryKey);
                }

                if (oti.OriginalType != null)
                {
                    TEMP_primaryKey.PrimaryKey = Tsore_PrimaryKey(oti.OriginalType, oti);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    TEMP_primaryKey.PrimaryKey = Tsore_PrimaryKey(oti.ActualType, oti);
                }

                oti.SetPrimaryKey(TEMP_primaryKey.PrimaryKey);

                fillingStatus.Completed = true;
            }
            else
            {
                fillingStatus = TEMP_allFillingStatusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.PrimaryKeys);
            }
            while (!fillingStatus.Completed)
            {
                Thread.Sleep(10);
            }
        }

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

        private void Tsore_CheckExtensionTypes(Type currentOrmType, OrmTypeInfo ormTypeInfo)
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
        /// Fields must be filled before the primary key, because key members are looked up among
        /// oti.OrmFields by name.
        /// </summary>
        private void Tsore_FieldsAndKeys(Type type, OrmTypeInfo oti, bool forceRegister, bool handleInheritedPropertiesAsSystemField)
        {
            Tsore_Fields(type, oti, handleInheritedPropertiesAsSystemField);
            Tsore_PrimaryKeyIfMissing(type, oti);
            if (!forceRegister)
            {
                Tsore_ForeignKeys(type, oti);
            }
        }

        private void Tsore_PrimaryKeyIfMissing(Type type, OrmTypeInfo oti)
        {
            if (oti.PrimaryKey == null)
            {
                oti.SetPrimaryKey(Tsore_PrimaryKey(type, oti));
            }
        }

        /// <summary>
        /// Key members are ordered by ColumnOrder. For example, orders 2 and 1 produce the key
        /// fields [order 1, order 2]. Two properties with the same ColumnOrder make Dictionary.Add
        /// throw.
        /// </summary>
        private PrimaryKeyInfo Tsore_PrimaryKey(Type type, OrmTypeInfo oti)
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

            if (pkMembers.Count == 0)
            {
                return null;
            }

            var pkInfo = new PrimaryKeyInfo(type);
            foreach (var item in pkMembers.OrderBy(t => t.Key).Select(t => t.Value))
            {
                // Single throws unless exactly one registered field has this member's name.
                var field = oti.OrmFields.Single(t => t.FieldName == item.Name);
                if (field == null)
                {
                    throw new Exception(string.Format("PrimaryKeyAttribute über Eigenschaft {0} in Typ {1} ohne OrmFieldAttribute verwendet.", item.Name, item.ReflectedType.Name));
                }
                pkInfo.Fields.Add(field);
            }
            return pkInfo;
        }

        public IEnumerable<OrmTypeInfo> OrmTypeInfos
        {
            get
            {
                return tsore_byType_done.Values.Distinct();
            }
        }

        /// <summary>
        /// Waits until no other thread is named as the foreign-key caller, then fills foreign keys
        /// once per info. The filling thread is recorded so that re-entrant calls on the same
        /// thread do not wait on themselves.
        /// </summary>
        internal void FillForeignKeys(OrmTypeInfo oti)
        {
            while (tsore_foreignKeysCaller != null && tsore_foreignKeysCaller != Thread.CurrentThread)
            {
                Thread.Sleep(10);
            }

            var TEMP_allFillingStatusesForThisType = tsore_fillingStatus
                            .Where(t => t.OrmTypeInfo == oti && t.Status == OrmTypeInfoFillingEnum.ForeignKeys)
                            .ToList();
            var fillingStatus = new OrmTypeInfoFillingStatus();
            if (TEMP_allFillingStatusesForThisType.Count == 0)  //type not registered...
            {
                fillingStatus.OrmType = oti.OriginalType;
                fillingStatus.Completed = false;
                fillingStatus.Status = OrmTypeInfoFillingEnum.ForeignKeys;
                fillingStatus.FillingThread = Thread.CurrentThread;

                tsore_fillingStatus.Add(fillingStatus);

                if (oti.OriginalType != null)
                {
                    Tsore_ForeignKeys(oti.OriginalType, oti);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    Tsore_ForeignKeys(oti.ActualType, oti);
                }

                // Collection keys come after plain foreign keys. They are built by reading the
                // reverse plain keys of the child type.
                if (oti.OriginalType != null)
                {
                    Tsore_CollectionForeignKeys(oti.OriginalType, oti);
                }

                if (oti.ActualType != null && oti.ActualType.AssemblyQualifiedName != oti.OriginalType.AssemblyQualifiedName)
                {
                    Tsore_CollectionForeignKeys(oti.ActualType, oti);
                }

                fillingStatus.Completed = true;
            }
            else
            {
                fillingStatus = TEMP_allFillingStatusesForThisType.FirstOrDefault(t => t.Status == OrmTypeInfoFillingEnum.ForeignKeys);
            }
            while (!fillingStatus.Completed)
            {
                // A nested call on the thread that is doing the filling returns with the keys
                // still incomplete. Without this break it would poll forever on its own status.
                if (fillingStatus.FillingThread == Thread.CurrentThread)
                {
                    break;
                }
                Thread.Sleep(10);
            }

        }

        private void Tsore_ForeignKeys(Type type, OrmTypeInfo oti)
        {
            {
                foreach (var foreignKeyInfo in Tsore_DoForeignKeys(type, oti))
                {
                    // Cached infos are matched by owner type, navigation name and navigation type.
                    // A match gets its field lists replaced in place, so every info that holds the
                    // cached object sees the new lists.
                    var foreignKeyInfoCached = tsore_foreignKeys.FirstOrDefault(t => t.MyType == foreignKeyInfo.MyType && t.NavigationMember.Name == foreignKeyInfo.NavigationMember.Name && t.NavigationMember.Type == foreignKeyInfo.NavigationMember.Type);
                    if (foreignKeyInfoCached == null)
                    {
                        foreignKeyInfoCached = foreignKeyInfo;
                        tsore_foreignKeys.Add(foreignKeyInfoCached);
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

        private void Tsore_CollectionForeignKeys(Type type, OrmTypeInfo oti)
        {
            {
                foreach (var foreignKeyInfo in Tsore_DoCollectionForeignKeys(type, oti))
                {
                    var foreignKeyInfoCached = tsore_foreignKeys.FirstOrDefault(t => t.MyType == foreignKeyInfo.MyType && t.NavigationMember.Name == foreignKeyInfo.NavigationMember.Name && t.NavigationMember.Type == foreignKeyInfo.NavigationMember.Type);
                    if (foreignKeyInfoCached == null)
                    {
                        foreignKeyInfoCached = foreignKeyInfo;
                        tsore_foreignKeys.Add(foreignKeyInfoCached);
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
        /// Groups ForeignKeyAttribute members by the navigation property they name. Several
        /// attributes on different members that name the same navigation property form one
        /// composite key, ordered by ColumnOrder.
        /// </summary>
        private IList<ForeignKeyInfo> Tsore_DoForeignKeys(Type type, OrmTypeInfo oti)
        {
            Dictionary<MemberInfo, Dictionary<int, ForeignKeyFieldPair>> fks = new Dictionary<MemberInfo, Dictionary<int, ForeignKeyFieldPair>>();
            foreach (MemberInfo mi in type.GetMembers())
            {
                foreach (object foreignKeyAtt in mi.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                    var foreignKeyAttribute = foreignKeyAtt as ForeignKeyAttribute;

                    var fk = fks.FirstOrDefault(t => t.Key.Name == foreignKeyAttribute.NavigationProperty).Value;
                    if (fk == null)
                    {
                        var navigationProp = MemberHelper.GetMemberInfoByName(type, foreignKeyAttribute.NavigationProperty);
                        fk = new Dictionary<int, ForeignKeyFieldPair>();
                        fks.Add(navigationProp, fk);
                    }

                    var field = oti.OrmFields.Single(t => t.FieldName == mi.Name);
                    if (field == null)
                    {
                        throw new Exception(string.Format("ForeignKeyAttribute über Eigenschaft {0} in Typ {1} ohne OrmFieldAttribute verwendet.", mi.Name, mi.ReflectedType.Name));
                    }
                    var fieldPair = new ForeignKeyFieldPair();
                    fieldPair.SetField(field);
                    fieldPair.SetColumnName(foreignKeyAttribute.ForeignColumn);
                    // A repeated ColumnOrder within one navigation property makes Add throw.
                    fk.Add(foreignKeyAttribute.ColumnOrder, fieldPair);
                }
            }

            var fKeyInfos = new List<ForeignKeyInfo>();
            foreach (var fk in fks)
            {
                var pi = fk.Key;
                var type1 = pi.MemberType == MemberTypes.Property ? ((PropertyInfo)pi).PropertyType : ((FieldInfo)pi).FieldType;
                var fKey = new ForeignKeyInfo(pi.Name, type1);
                
                bool typeHasIdFields = false;
                foreach (var fkFields in fk.Value.OrderBy(t => t.Key).Select(t => t.Value))
                {
                    fKey.Fields.Add(fkFields.GetField());
                    // If a foreign column is named, the key points at that field of the target
                    // type. If no column is named for any part, the key falls back to the target's
                    // primary key at the bottom of the loop.
                    if (!string.IsNullOrEmpty(fkFields.GetColumnName()))
                    {
                        typeHasIdFields = true;
                        // The target is registered with forceRegister, so only its fields and
                        // primary key are filled. This avoids recursing into the target's own
                        // foreign keys.
                        var navigationField = this.TryGetAndRegisterOrmType(type1, true, false).OrmFields.FirstOrDefault(t => t.FieldName == fkFields.GetColumnName());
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

                // The second call replaces this display name with the localized name of the
                // member.
                fKey.NavigationMember.SetDisplayName(string.Format("#{0} -> {1}->{2}", oti.ActualType.Name, fKey.NavigationMember.Type.Name, pi.Name));
                fKey.NavigationMember.SetDisplayName(Language.LanguageManager.GetDisplayName(pi));
                fKey.MyType = type;
                fKey.MyField = pi.Name;

                if (!typeHasIdFields)
                {
                    // The target type must have a primary key; otherwise PrimaryKey is null.
                    fKey.NavigationKeyFields = TryGetAndRegisterOrmType(type1, true, false).PrimaryKey.Fields;
                }

                fKeyInfos.Add(fKey);
            }

            return fKeyInfos;
        }

        /// <summary>
        /// A collection key is built by mirroring the child's key back to this type. Its Fields are
        /// the child's navigation key fields, and its NavigationKeyFields are the child's own key
        /// fields.
        /// </summary>
        private IList<ForeignKeyInfo> Tsore_DoCollectionForeignKeys(Type type, OrmTypeInfo oti)
        {
            var fKeyInfos = new List<ForeignKeyInfo>();
            foreach (MemberInfo mi in type.GetMembers())
            {
                foreach (object foreignKeyAtt in mi.GetCustomAttributes(typeof(CollectionForeignKeyAttribute), true))
                {
                    var foreignKeyAttribute = foreignKeyAtt as CollectionForeignKeyAttribute;

                    Type type1 = null;
                    // For a generic collection the first type argument is the child type;
                    // otherwise the property type itself is used. The casts require members with
                    // this attribute to be properties.
                    if (((PropertyInfo)mi).PropertyType.GetGenericArguments().HasAny())
                    {
                        type1 = ((PropertyInfo)mi).PropertyType.GetGenericArguments()[0];
                    }
                    else
                    {
                        type1 = ((PropertyInfo)mi).PropertyType;
                    }
                    var foreignOrmType = this.TryGetAndRegisterOrmType(type1, true, false);

                    ForeignKeyInfo fKeyForeign = null;
                    // Without an explicit NavigationProperty, the first foreign key of the child
                    // that points to a base of this type is taken. Collections with no matching
                    // reverse key are skipped without an error.
                    if (foreignKeyAttribute.NavigationProperty != null)
                    {
                        fKeyForeign = foreignOrmType.ForeignKeys.FirstOrDefault(t => t.NavigationMember.Type.IsAssignableFrom(type) && t.MyField == foreignKeyAttribute.NavigationProperty);
                    }
                    else
                    {
                        fKeyForeign = foreignOrmType.ForeignKeys.FirstOrDefault(t => t.NavigationMember.Type.IsAssignableFrom(type));
                    }
                    if (fKeyForeign != null)
                    {

                        ForeignKeyInfo fKeyCurrent = new ForeignKeyInfo(string.Format("#{0} -> {1}->{2}", oti.ActualType.Name, foreignOrmType.ActualType.Name, mi.Name), foreignOrmType.ActualType);
                        fKeyCurrent.NavigationMember.SetDisplayName(Language.LanguageManager.GetDisplayName(mi));
                        fKeyCurrent.Fields = fKeyForeign.NavigationKeyFields;
                        fKeyCurrent.NavigationKeyFields = fKeyForeign.Fields;

                        fKeyCurrent.MyField = mi.Name;
                        fKeyCurrent.MyType = oti.ActualType;

                        fKeyCurrent.IsCollection = true;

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
        /// Empties every cache and status list. CompilationId and the foreign-key caller thread are
        /// left unchanged.
        /// </summary>
        public void ClearCache()
        {
            this.tsore_foreignKeys.Clear();
            this.tsore_primaryKeys.Clear();
            this.tsore_fields.Clear();
            tsore_byType.Clear();
            tsore_byType_done.Clear();
            tsore_byDatabaseType.Clear();
            tsore_fillingStatus.Clear();
            tsore_ormTypeDescriptor_type.Clear();
        }

        private TAttribute Tsore_GetTypeAttribute<TAttribute>(Type type) where TAttribute : Attribute
        {
            return (TAttribute)Attribute.GetCustomAttribute(type, typeof(TAttribute), false);
        }

        private OriginalTypeInfo Tsore_GetOrmTypeOriginalTypeInfo(Type type)
        {
            var oriTypeInfo = this.Tsore_TryGetOrmTypeOriginalTypeInfo(type);
            if (oriTypeInfo == null)
            {
                throw new Exception("No OrmTypeAttribute in OrmType (or base types) '" + type.FullName + "' found.");
            }
            return oriTypeInfo;
        }

        /// <summary>
        /// Walks up from the type through its base types. The nearest class declaring
        /// OrmTypeInfoAttribute decides the original type, and the attribute is read per level
        /// without inheritance.
        /// </summary>
        private OriginalTypeInfo Tsore_TryGetOrmTypeOriginalTypeInfo(Type type)
        {
            OriginalTypeInfo oriTypeInfo = null;
            for (var t = type; oriTypeInfo == null && t != null; t = t.BaseType)
            {
                var att = this.Tsore_GetTypeAttribute<OrmTypeInfoAttribute>(t);
                if (att != null)
                {
                    oriTypeInfo = Tsore_GetTypeAttribute2(t, att);
                }
            }

            return oriTypeInfo;
        }

        private static OriginalTypeInfo Tsore_GetTypeAttribute2(Type type, OrmTypeInfoAttribute att)
        {
            var oriTypeInfo = new OriginalTypeInfo();
            oriTypeInfo.Type = type;
            // With no explicit name, the full name of the attributed class becomes the ORM type
            // name.
            if (string.IsNullOrEmpty(att.OrmTypeName))
            {
                oriTypeInfo.OrmTypeName = type.FullName;
            }
            else
            {
                oriTypeInfo.OrmTypeName = att.OrmTypeName;
            }

            // Entity settings are only copied when the attribute is an EntityAttribute.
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

        private Type Tsore_GetTypeFromMember(MemberInfo node)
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

        private OrmTypeInfo Tsore_Register(Type type, OriginalTypeInfo oriTypeInfo)
        {
            OrmTypeInfo oti = null;
            {
                oti = new OrmTypeInfo(this);
                oti.SetOrmTypeName(oriTypeInfo.OrmTypeName);
                oti.OrmTypeDescriptor = TypeLoadKey.ForOrmTypeName(oti.OrmTypeName).ToString();
                oti.SetOriginalType(oriTypeInfo.Type);
                oti.SetActualType(type);

                oti.SetDescription(Tsore_GetDescription(type));
                oti.SetDisplayName(Tsore_GetDisplayName(type));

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

        private Language.Objects.ILocalizedString Tsore_GetDescription(Type type)
        {
            return Language.LanguageManager.GetDescription(type);
        }

        private Language.Objects.ILocalizedString Tsore_GetDisplayName(Type type)
        {
            return Language.LanguageManager.GetDisplayName(type);
        }

        private void Tsore_AddOrmTypeAssembly(Type type, OrmTypeInfo dest)
        {
            // ActualType only moves down the hierarchy. For example, with B deriving from A and
            // ActualType A, registering B sets ActualType to B and resets the foreign keys so they
            // are rebuilt for B. Registering A again changes nothing, and a type unrelated to
            // ActualType throws.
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

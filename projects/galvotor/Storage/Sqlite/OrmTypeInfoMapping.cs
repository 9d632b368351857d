/*
 * Maps entity classes to database tables and columns for an IQToolkit-based query provider, using
 * the metadata held in an OrmTypeInfoContainer rather than attributes read by the base mapping.
 * Almost every override first looks a type up by its database type and, if that fails, registers
 * it in the container, so answering a mapping question can add entries to the shared container.
 * Column and primary-key answers feed the association checks, and those feed the source/target
 * decisions, which rely on key lists built from the container's foreign-key entries. An optional
 * restricted-field list, filled through AddPropertyToRestrictedFields, narrows which members count
 * as mapped until it is cleared.
 */
namespace galvotor.Storage.Sqlite
{
    using galvotor.Library.Generics;
    using galvotor.Library.Orm.TypeInfo;
    using IQToolkit;
    using IQToolkit.Data.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Text;

    public class OrmTypeInfoMapping : BasicMapping
    {
        /// <summary>
        /// Shared with the caller; lookups through TryGetAndRegisterOrmType register unknown types
        /// here as a side effect.
        /// </summary>
        private OrmTypeInfoContainer _ormTypeInfoContainer;
        /// <summary>
        /// Null means no restriction; once created it only grows, and it stays in effect for every
        /// later mapping call on this instance.
        /// </summary>
        private List<IField> _restrictedFields;

        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="ormTypeInfoContainer">the information of the entity classes</param>
        public OrmTypeInfoMapping(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            _ormTypeInfoContainer = ormTypeInfoContainer;
        }

        /// <summary>
        /// Overrides the junction of the Entity object with the database.
        /// </summary>
        /// <param name="elementType">the type of the entity class</param>
        /// <param name="tableId">the table in the database with which the Entity class is to be linked</param>
        /// <returns>The mapping entity <see cref="MappingEntity"/></returns>
        public override MappingEntity GetEntity(Type elementType, string tableId)
        {
            // A null table id is resolved here, so the entity always carries a name even when the
            // caller supplied none.
            if (tableId == null)
                tableId = GetTableId(elementType);

            var ormTypeInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(elementType);

            // Falls back to registering the type when it is not yet known by its database type;
            // the same lookup-then-register pattern recurs throughout this class.
            if (ormTypeInfo == null)
                ormTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(elementType);

            // The entity is keyed by the database type when one is set, otherwise by the actual
            // class, so queries see the persisted shape.
            return new BasicMappingEntity(ormTypeInfo.DatabaseType ?? ormTypeInfo.ActualType, tableId);
        }
        /// <summary>
        /// returns the name of the database table
        /// </summary>
        /// <param name="type">the type of the Entity class</param>
        /// <returns>the name of the corresponding database table <see cref="string"/></returns>
        public override string GetTableId(Type type)
        {
            var ormTypeInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(type);

            if (ormTypeInfo != null)
            {
                // Name precedence is TableName, then OrmTypeName, then the CLR type name; the
                // registration branch below repeats the same order.
                if (string.IsNullOrEmpty(ormTypeInfo.TableName))
                {
                    var tableName = ormTypeInfo.OrmTypeName;
                    return !string.IsNullOrEmpty(tableName) ? tableName : type.Name;
                }

                return ormTypeInfo.TableName;
            }

            var registeredOrmTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(type);

            var registeredTableName = registeredOrmTypeInfo.TableName;

            if (string.IsNullOrEmpty(registeredTableName))
                registeredTableName = registeredOrmTypeInfo.OrmTypeName;

            return !string.IsNullOrEmpty(registeredTableName) ? registeredTableName : type.Name;
        }
        /// <summary>
        /// returns whether the field is a primary key
        /// </summary>
        /// <param name="entity">the mapping entity <see cref="MappingEntity"/></param>
        /// <param name="member">the information about the field</param>
        /// <returns><see cref="bool"/></returns>
        public override bool IsPrimaryKey(MappingEntity entity, MemberInfo member)
        {
            if (IsColumn(entity, member))
            {
                var temp = GetWithoutNumbers(member.Name);
                // The name must end in "ID" (case-insensitive) and either be exactly "ID" or have
                // its prefix start the declaring type's name, a case-sensitive test. Example:
                // "OrderId" on class "Order" gives prefix "Order", so it is a key; "CustomerId" on
                // "Order" is not.
                return member.Name.ToUpper().EndsWith("ID") && (member.Name.ToUpper() == "ID" || member.DeclaringType.Name.StartsWith(member.Name.Substring(0, member.Name.Length - 2)));
            }
            return false;
        }
        /// <summary>
        /// Strips trailing digits: "Field12" becomes "Field", "Name" stays as is, and an all-digit
        /// "123" leaves i at -1 and returns an empty string.
        /// </summary>
        private string GetWithoutNumbers(string inputString)
        {
            int i = inputString.Length - 1;
            while (i >= 0 && char.IsDigit(inputString[i]))
            {
                i--;
            }

            if (i < inputString.Length - 1)
            {
                return inputString.Substring(0, i + 1);
            }
            else
            {
                return inputString;
            }
        }
        /// <summary>
        /// With no restriction list every member passes; otherwise a member passes when its name
        /// matches a restricted field's FieldName or it carries a foreign-key, primary-key or
        /// necessary-for-retrieval attribute, so keys survive any restriction.
        /// </summary>
        public bool ShouldBeIncludedInEntity(MemberInfo member)
            => RestrictedFields == null || RestrictedFields.Any(x => x.FieldName == member.Name)
            || member.GetCustomAttribute<ForeignKeyAttribute>() != null || member.GetCustomAttribute<PrimaryKeyAttribute>() != null
            || member.GetCustomAttribute<NecessaryForRetrievalAttribute>() != null;
        /// <summary>
        /// Resolves the property selected by the lambda, e.g. x =&gt; x.Name, and forwards it to
        /// the MemberInfo overload.
        /// </summary>
        public void AddPropertyToRestrictedFields<T>(Expression<Func<T, object>> expression) => AddPropertyToRestrictedFields(ReflectionHelper.GetPropertyInfoFromExpression(expression));
        public void AddPropertyToRestrictedFields(MemberInfo item)
        {
            if (item != null)
            {
                // The owning ORM type is taken from ReflectedType, so the member must be matched
                // against the OrmFields of the type it was obtained through.
                var databaseType = _ormTypeInfoContainer.TryGetAndRegisterOrmType(item.ReflectedType);
                if (databaseType != null)
                {
                    var ormField = databaseType.OrmFields.Where(x => x.ActualMember == item)
                                        .FirstOrDefault();
                    // The list is created lazily and only when a matching field exists, so an
                    // unknown member leaves RestrictedFields null and no restriction is switched
                    // on.
                    if (ormField != null && RestrictedFields == null)
                        RestrictedFields = new List<IField>();
                    // Duplicates are skipped, so adding the same property twice keeps a single
                    // entry.
                    if (ormField != null && !RestrictedFields.Contains(ormField))
                        RestrictedFields.Add(ormField);
                }
            }
        }
        /// <summary>
        /// returns whether the database table field is linked to a member in the entity class
        /// </summary>
        /// <param name="entity">the mapping entity <see cref="MappingEntity"/></param>
        /// <param name="member">the information about the field</param>
        /// <returns><see cref="bool"/></returns>
        public override bool IsMapped(MappingEntity entity, MemberInfo member)
        {
            var ormTypeInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(entity.EntityType);
            if (ormTypeInfo == null)
                ormTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(entity.EntityType);
            // A known field excluded by the restriction list does not return false here; it still
            // falls through to the foreign-key check below.
            if (ormTypeInfo.OrmFields.Any(x => x.ActualMember == member) && ShouldBeIncludedInEntity(member))
                return base.IsMapped(entity, member);
            // Navigation members are not ORM fields but are mapped when a foreign-key entry names
            // them, which is what lets IsAssociationRelationship see them.
            if (ormTypeInfo.ForeignKeys.Any(x => x.MyField == member.Name))
                return true;
            return false;
        }
        public List<IField> RestrictedFields
        {
            get
            {
                return this._restrictedFields;
            }
            set
            {
                this._restrictedFields = value;
            }
        }
        /// <summary>
        /// Returns whether the database table field is in fact a database table field
        /// </summary>
        /// <param name="entity">the mapping entity <see cref="MappingEntity"/></param>
        /// <param name="member">the information about the field</param>
        /// <returns><see cref="bool"/></returns>
        public override bool IsColumn(MappingEntity entity, MemberInfo member)
        {
            var ormTypeInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(entity.EntityType);

            if (ormTypeInfo == null)
                ormTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(entity.EntityType);
            // A member is a column only if it is a registered ORM field and its type is a scalar
            // accepted by IsColumnType; navigation properties fail the first test.
            return ormTypeInfo.OrmFields.Any(x => x.ActualMember == member) && IsColumnType(TypeHelper.GetMemberType(member));
        }
        private bool IsColumnType(Type t)
        {
            // Nullable wrappers are removed first, so int? is judged as int.
            t = TypeHelper.GetNonNullableType(t);
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    return false;
                // TypeCode.Object covers all reference and struct types without a type code; only
                // these four are treated as storable scalars, and anything else, such as another
                // entity or a collection, is not.
                case TypeCode.Object:
                    return t == typeof(DateTimeOffset) ||
                               t == typeof(TimeSpan) ||
                               t == typeof(Guid) ||
                               t == typeof(byte[]);
                // Every other code, such as Int32, String, DateTime or Decimal, is a column type;
                // enums report their underlying integer code and land here too.
                default:
                    return true;
            }
        }
        /// <summary>
        /// Returns whether the database column contains the foreign key of another 
        /// table, used for establishing 1:n, N:m, 1:1 relationships between tables
        /// </summary>
        /// <param name="entity">the mapping entity <see cref="MappingEntity"/></param>
        /// <param name="member">the information about the field</param>
        /// <returns><see cref="bool"/></returns>
        public override bool IsAssociationRelationship(MappingEntity entity, MemberInfo member)
        {
            if (IsMapped(entity, member) && !IsColumn(entity, member))
            {
                // For a collection member the element type is tested, so List<Order> is judged by
                // Order.
                Type otherType = TypeHelper.GetElementType(TypeHelper.GetMemberType(member));
                return !IsColumnType(otherType);
            }
            return false;
        }
        /// <summary>
        /// returns whether this table is the master and the other table is the slave
        /// </summary>
        /// <param name="entity">the mapping entity <see cref="MappingEntity"/></param>
        /// <param name="member">the information about the field</param>
        /// <returns><see cref="bool"/></returns>
        public override bool IsRelationshipSource(MappingEntity entity, MemberInfo member)
        {
            if (IsAssociationRelationship(entity, member))
            {
                // A collection member is never the source; the one-to-many side is always the
                // target (see IsRelationshipTarget).
                if (typeof(IEnumerable).IsAssignableFrom(TypeHelper.GetMemberType(member)))
                {
                    return false;
                }
                else
                {
                    MappingEntity other = GetRelatedEntity(entity, member);
                    var primaryKeys = new HashSet<string>(this.GetPrimaryKeyMembers(other).Select(m => m.Name));
                    var foreignKeys = new HashSet<string>(GetAssociationRelatedKeyMembers(entity, member).Select(m => m.Name));
                    // The member is the source when the related keys listed for it are exactly the
                    // other entity's primary key names, compared as sets in both directions.
                    return primaryKeys.IsSubsetOf(foreignKeys) && foreignKeys.IsSubsetOf(primaryKeys);
                }
            }
            return false;
        }
        public override MappingEntity GetRelatedEntity(MappingEntity entity, MemberInfo member)
        {
            // Collections resolve to their element type, so an Order collection and a single Order
            // both relate to the Order entity.
            Type elementType = TypeHelper.GetElementType(TypeHelper.GetMemberType(member));

            var ormTypeInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(elementType);
            if (ormTypeInfo == null)
                ormTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(elementType);

            if (ormTypeInfo != null)
            {
                // As in GetEntity, the database type is preferred over the actual class.
                return GetEntity(ormTypeInfo.DatabaseType ?? ormTypeInfo.ActualType);
            }
            return GetEntity(elementType);
        }
        /// <summary>
        /// returns whether the table is the slave and the other table is the master
        /// </summary>
        /// <param name="entity">the mapping entity <see cref="MappingEntity"/></param>
        /// <param name="member">the information about the field</param>
        /// <returns><see cref="bool"/></returns>
        public override bool IsRelationshipTarget(MappingEntity entity, MemberInfo member)
        {
            if (IsAssociationRelationship(entity, member))
            {
                if (typeof(IEnumerable).IsAssignableFrom(TypeHelper.GetMemberType(member)))
                {
                    return true;
                }
                else
                {
                    var primaryKeys = new HashSet<string>(this.GetPrimaryKeyMembers(entity).Select(m => m.Name));
                    var foreignKeys = new HashSet<string>(GetAssociationKeyMembers(entity, member).Select(m => m.Name));
                    // For a single reference this side is the target when its own primary key
                    // names equal the association's key names.
                    return foreignKeys.IsSubsetOf(primaryKeys) && primaryKeys.IsSubsetOf(foreignKeys);
                }
            }
            return false;
        }
        public override IEnumerable<MemberInfo> GetAssociationKeyMembers(MappingEntity entity, MemberInfo member)
        {
            // Each key accessor runs the full relation lookup and keeps only one of the two lists.
            GetEntityRelationInformation(entity, member, out var keyFields, out _);
            return keyFields;
        }

        public override IEnumerable<MemberInfo> GetAssociationRelatedKeyMembers(MappingEntity entity, MemberInfo member)
        {
            GetEntityRelationInformation(entity, member, out _, out var relatedKeyFields);
            return relatedKeyFields;
        }
        private void GetEntityRelationInformation(MappingEntity entity, MemberInfo member, out List<MemberInfo> keyFields, out List<MemberInfo> relatedKeyFields)
        {
            var sourceEntity = entity;
            var sourceMember = member;
            // Resolving the related entity may register its type in the container before the key
            // lists are built.
            var targetEntity = GetRelatedEntity(sourceEntity, sourceMember);
            var sourceColumnMembers = this.GetMappedMembers(sourceEntity).Where(m => IsColumn(sourceEntity, m)).ToDictionary(m => m.Name);
            var targetColumnMembers = GetMappedMembers(targetEntity).Where(m => IsColumn(targetEntity, m)).ToDictionary(m => m.Name);
            keyFields = new List<MemberInfo>();
            relatedKeyFields = new List<MemberInfo>();

            var sourceOrmType = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(sourceEntity.EntityType);
            if (sourceOrmType == null)
                sourceOrmType = _ormTypeInfoContainer.TryGetAndRegisterOrmType(sourceEntity.EntityType);

            // The foreign-key entry is found by matching its MyField to the navigation member's
            // name; with no match both lists come back empty rather than null.
            var navigatorInfo = sourceOrmType.ForeignKeys.Where(x => x.MyField == sourceMember.Name).FirstOrDefault();
            if (navigatorInfo != null)
            {
                keyFields.AddRange(navigatorInfo.Fields.Select(x => x.ActualMember));
                // Explicit navigation key fields win; otherwise the related type's primary key
                // fields are used, so a foreign key to Customer without listed keys pairs with
                // Customer's primary key.
                if (navigatorInfo.NavigationKeyFields != null && navigatorInfo.NavigationKeyFields.Any())
                    relatedKeyFields.AddRange(navigatorInfo.NavigationKeyFields.Select(x => x.ActualMember));
                else
                {
                    var relatedNavigationInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(navigatorInfo.NavigationMember.Type);
                    if (relatedNavigationInfo == null)
                        relatedNavigationInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(navigatorInfo.NavigationMember.Type);
                    relatedKeyFields.AddRange(relatedNavigationInfo.PrimaryKey.Fields.Select(x => x.ActualMember));
                }
            }
        }

        public override string GetTableName(MappingEntity entity)
        {
            // An explicit table id on the entity takes precedence; the container is only consulted
            // when it is null or empty.
            if (string.IsNullOrEmpty(entity.TableId))
            {
                var ormTypeInfo = _ormTypeInfoContainer.TryGetOrmInfoByDatabaseType(entity.EntityType);

                if (ormTypeInfo == null)
                    ormTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(entity.EntityType);
                if (ormTypeInfo != null)
                {
                    // Unlike GetTableId, OrmTypeName is not consulted here; an empty TableName
                    // goes straight to the CLR type name.
                    if (string.IsNullOrEmpty(ormTypeInfo.TableName))
                        return GetWithoutDbset(entity.EntityType);
                    return ormTypeInfo.TableName;
                }
            }
            return string.IsNullOrEmpty(entity.TableId) ? GetWithoutDbset(entity.EntityType) : entity.TableId;
        }
        private string GetWithoutDbset(Type t) => t.Name;
        /// <summary>
        /// Inserts a space before each upper-case or non-letter character that follows a lower-case
        /// one. Example: "OrderDetail" copies nothing until i = 5, where 'D' follows 'r', so the
        /// builder is seeded with "Order", gets a space, and ends as "Order Detail". The name must
        /// be non-empty because name[0] is read first.
        /// </summary>
        public static string SplitWords(string name)
        {
            StringBuilder sb = null;

            int i;
            bool prevLower = char.IsLower(name[0]);
            for (i = 0; i < name.Length; i++)
            {
                bool lower = char.IsLower(name[i]);
                if (prevLower && !lower)
                {
                    // The builder is created only at the first break, so names without a break are
                    // returned as the original string with no allocation.
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                        sb.Append(name, 0, i);
                    }
                    sb.Append(' ');
                }
                if (sb != null)
                {
                    sb.Append(name[i]);
                }
                prevLower = lower;
            }
            if (sb != null)
            {
                return sb.ToString();
            }
            return name;
        }
        /// <summary>
        /// Returns the name unchanged.
        /// </summary>
        public static string Plural(string name) => name;
        public static string Singular(string name)
        {
            if (name.EndsWith("ies", StringComparison.InvariantCultureIgnoreCase))
            {
                var other = name.Substring(0, name.Length - 2);
                if (other.EndsWith("bie", StringComparison.InvariantCultureIgnoreCase) || name.EndsWith("cie", StringComparison.InvariantCultureIgnoreCase) || name.EndsWith("die", StringComparison.InvariantCultureIgnoreCase))
                {
                    return other;
                }
            }
            // "Classes" ends with "sses", so the last three characters are cut and "ss" restored,
            // giving "Class".
            if (name.EndsWith("sses", StringComparison.InvariantCultureIgnoreCase))
            {
                return name.Substring(0, name.Length - 3) + "ss";
            }
            // A single trailing "s" is dropped, so "Users" becomes "User", while "Address" ends in
            // "ss" and is returned as is.
            if (name.EndsWith("s", StringComparison.InvariantCultureIgnoreCase) && !name.EndsWith("ss", StringComparison.InvariantCultureIgnoreCase))
            {
                return name.Substring(0, name.Length - 1);
            }
            return name;
        }
        public override QueryMapper CreateMapper(QueryTranslator translator)
        {
            // The mapper receives this instance, so queries it translates use these overrides
            // together with any restricted fields set at that point.
            return new OrmTypeInfoMapper(this, translator);
        }
    }
}

/*
 * Holds the mapping metadata for one type. Its types, names, display texts and flags are pushed in
 * through internal setters, while its fields, primary key and foreign keys are loaded lazily by
 * calling back into the owning OrmTypeInfoContainer on first read. Those lazy results are cached
 * in private fields, which the internal setters can also assign directly. Referenced foreign keys
 * are further turned into cached property getters on ActualType.
 */
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Orm.TypeInfo
{
    public class OrmTypeInfo
    {
        /// <summary>
        /// The container is fixed for the object's lifetime and is the one asked later to fill the
        /// lazy members.
        /// </summary>
        internal OrmTypeInfo(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            this.OrmTypeInfoContainer = ormTypeInfoContainer;
        }

        // Properties
        public OrmTypeInfoContainer OrmTypeInfoContainer { get; }

        public Type ActualType { get; private set; }
        internal void SetActualType(Type actualType)
        {
            ActualType = actualType;
        }

        public Type DatabaseType { get; private set; }
        internal void SetDatabaseType(Type databaseType)
        {
            DatabaseType = databaseType;
        }

        public Type ExtendedByType { get; private set; }
        internal void SetExtendedByType(Type extendedByType)
        {
            ExtendedByType = extendedByType;
        }

        public Type ExtendedFromType { get; private set; }
        internal void SetExtendedFromType(Type extendedFromType)
        {
            ExtendedFromType = extendedFromType;
        }

        /// <summary>
        /// Unlike the neighbouring properties, this one has a public setter, so any caller can
        /// change it.
        /// </summary>
        public string ExtendedFromTypePropertyName { get; set; }

        public string OrmTypeName { get; private set; }
        internal void SetOrmTypeName(string ormTypeName)
        {
            OrmTypeName = ormTypeName;
        }

        public string TableName { get; private set; }
        internal void SetTableName(string tableName)
        {
            TableName = tableName;
        }

        public string DisplayGroup { get; private set; }
        internal void SetDisplayGroup(string displayGroup)
        {
            DisplayGroup = displayGroup;
        }

        public ILocalizedString DisplayName { get; private set; }
        internal void SetDisplayName(ILocalizedString displayName)
        {
            DisplayName = displayName;
        }

        public ILocalizedString Description { get; private set; }
        internal void SetDescription(ILocalizedString description)
        {
            Description = description;
        }

        public bool IsPersistent { get; private set; }
        internal void SetIsPersistent(bool isPersistent)
        {
            IsPersistent = isPersistent;
        }

        public List<OrmField> OrmFields
        {
            get
            {
                // A null list means the fields were never loaded, so an empty list is cached
                // rather than null.
                if (fOrmFields is null)
                {
                    // The empty list is stored before the fill call, so if FillOrmFields reads
                    // OrmFields again it gets this list instead of recursing; the fill may add to
                    // it or replace it through SetOrmFields.
                    fOrmFields = new List<OrmField>();
                    OrmTypeInfoContainer.FillOrmFields(this);
                }
                return fOrmFields;
            }
        }
        internal void SetOrmFields(List<OrmField> ormFields)
        {
            fOrmFields = ormFields;
        }

        public PrimaryKeyInfo PrimaryKey
        {
            get
            {
                // A flag is used instead of a null check because null can be a legitimate key
                // value; only SetPrimaryKey sets the flag, so the container is asked again on each
                // read until it calls that setter.
                if (!fIsPrimaryKeyInfoPopulated)
                {
                    OrmTypeInfoContainer.FillPrimaryKeys(this);
                }
                return fPrimaryKey;
            }
        }
        internal void SetPrimaryKey(PrimaryKeyInfo primaryKey)
        {
            // Storing a null key still counts as populated, so a type with no key is not
            // re-queried.
            fPrimaryKey = primaryKey;
            fIsPrimaryKeyInfoPopulated = true;
        }

        public IList<ForeignKeyInfo> ForeignKeys
        {
            get
            {
                if (fForeignKeys is null)
                {
                    // As with OrmFields, the list exists before the fill call so a re-entrant read
                    // does not recurse.
                    fForeignKeys = new List<ForeignKeyInfo>();
                    OrmTypeInfoContainer.FillForeignKeys(this);
                }

                return fForeignKeys;
            }
        }
        internal void SetForeignKeys(IList<ForeignKeyInfo> foreignKeys)
        {
            fForeignKeys = foreignKeys;
        }

        public Type OriginalType { get; private set; }
        internal void SetOriginalType(Type originalType)
        {
            OriginalType = originalType;
        }

        public bool IsEntity { get; private set; }
        internal void SetIsEntity(bool isEntity)
        {
            IsEntity = isEntity;
        }

        /// <summary>
        /// An entity type that no other type extends, so it stands for its table with all its
        /// fields (an extension's fields go into the table of the type it extends).
        /// </summary>
        public bool IsRootType => IsEntity && ExtendedByType == null;

        public string OrmTypeDescriptor { get; set; }

        /// <summary>
        /// Builds one getter per foreign key whose IsReferenced is true, reading that key's MyField
        /// from an instance of ActualType; ActualType must be set first.
        /// </summary>
        public List<Func<object, object>> GetForeignKeySingleInstances()
        {
            // Built once per instance; later changes to ActualType or ForeignKeys do not rebuild
            // the cached list.
            if (fSingleInstanceFields is null)
            {
                fSingleInstanceFields = new List<Func<object, object>>();
                // Reading ForeignKeys here can trigger its own lazy fill from the container.
                foreach (ForeignKeyInfo fki in ForeignKeys.Where(fki => fki.IsReferenced))
                {
                    fSingleInstanceFields.Add(ExpressionHelper.GetValueOfPropertyLambda(ActualType, fki.MyField));
                };
            }
            return fSingleInstanceFields;
        }

        private List<OrmField> fOrmFields;
        private PrimaryKeyInfo fPrimaryKey;
        /// <summary>
        /// Tracks whether fPrimaryKey was assigned, since its value alone cannot show that.
        /// </summary>
        private bool fIsPrimaryKeyInfoPopulated;
        private IList<ForeignKeyInfo> fForeignKeys;
        private List<Func<object, object>> fSingleInstanceFields;
    }
}

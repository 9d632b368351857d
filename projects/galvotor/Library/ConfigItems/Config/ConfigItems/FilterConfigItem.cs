/*
 * Config item for an entity filter over a root ORM type, with a FilterConfig as its value. The
 * item counts as active when DynamicLinqFormat is non-empty, and the static helpers copy that
 * string into a caller's list while skipping items without one. PropertiesList and RootedFields
 * are lists attached to the item and created on first read.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public sealed class FilterConfigItem : ConfigItemBase<FilterConfig>
    {
        private OrmTypeInfoContainer _ormTypeInfoContainer;

        private Type _rootOrmType;

        private List<PropertyInfo> _propertiesList;
        private List<IField> _rootedFields;

        /// <summary>
        /// The parameterless constructor leaves RootOrmType and OrmTypeInfoContainer null.
        /// </summary>
        public FilterConfigItem() : base()
        {
            Group = null;
            DisplayName = null;
            Enabled = true;
            Type = ConfigItemTypeEnum.EntityFilter;
            Value = new FilterConfig();
        }

        /// <summary>
        /// The shorter constructors chain to the four-argument one and pass null for the omitted
        /// group, display name or container.
        /// </summary>
        public FilterConfigItem(Type rootOrmType) : this(null, null, rootOrmType, null) { }

        public FilterConfigItem(IGroup group, ILocalizedString displayName, Type rootOrmType) : this(group, displayName, rootOrmType, null) { }

        public FilterConfigItem(IGroup group, ILocalizedString displayName, Type rootOrmType, OrmTypeInfoContainer ormTypeInfoContainer) : base()
        {
            Group = group;
            DisplayName = displayName;
            Enabled = true;
            Type = ConfigItemTypeEnum.EntityFilter;
            Value = new FilterConfig();

            _rootOrmType = rootOrmType;
            _ormTypeInfoContainer = ormTypeInfoContainer;
        }

        /// <summary>
        /// True when a filter is entered, i.e. the item restricts the data.
        /// </summary>
        public bool IsActive
        {
            // A null Value or a null or empty DynamicLinqFormat counts as inactive, while text of
            // only whitespace counts as active.
            get { return !string.IsNullOrEmpty(Value?.DynamicLinqFormat); }
        }

        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get { return _ormTypeInfoContainer; }
        }

        public Type RootOrmType
        {
            get { return _rootOrmType; }
        }

        public override bool IsValid(out ILocalizedString validationMessage)
        {
            // Adds no checks of its own.
            return base.IsValid(out validationMessage);
        }

        public static string GetFilterConfigItemDynamicLinqFormat(FilterConfigItem filterConfigItem)
        {
            string result = string.Empty;

            // Returns string.Empty, never null, for a null item or an unset format, and
            // AddFilterConfigItemDynamicLinqFormat relies on this when it compares with
            // string.Empty.
            if (filterConfigItem != null && !string.IsNullOrEmpty(filterConfigItem.Value.DynamicLinqFormat))
            {
                result = filterConfigItem.Value.DynamicLinqFormat;
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        public static void AddFilterConfigItemDynamicLinqFormat(List<string> filters, FilterConfigItem filterConfigItem)
        {
            string result = FilterConfigItem.GetFilterConfigItemDynamicLinqFormat(filterConfigItem);
            // Nothing is added for an item without a filter, so no blank entry reaches the
            // caller's list from here.
            if (result != string.Empty)
            {
                filters.Add(result);
            }
        }

        public List<PropertyInfo> PropertiesList
        {
            get
            {
                // Created on first read. Assigning null makes the next read create a new empty
                // list, and the earlier entries are dropped.
                if (_propertiesList == null)
                {
                    _propertiesList = new List<PropertyInfo>();
                }
                return _propertiesList;
            }
            set
            {
                _propertiesList = value;
            }
        }

        public List<IField> RootedFields
        {
            get
            {
                // Same lazy creation as PropertiesList.
                if (_rootedFields == null)
                {
                    _rootedFields = new List<IField>();
                }
                return _rootedFields;
            }
            set
            {
                _rootedFields = value;
            }
        }
    }
}

/*
 * A query definition whose rows come from a tabular data definition. GetEnumerable passes the
 * connection config item and the current TabularDataDefinition to a new Converter. DataType is
 * taken from that definition, so it stays null until TabularDataDefinition is set.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.TabularData;
using galvotor.Library.TabularData.Objects;
using System;
using System.Collections;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    public class TabularDataQueryDefinition : IEnumerableDataQueryDefinition
    {
        private DataConnectionConfigItem dataConnectionConfigItem;
        /// <summary>
        /// Assigned only through the TabularDataDefinition property. It is null after construction.
        /// </summary>
        private TabularDataDefinition _TabularDataDefinition;
        public TabularDataQueryDefinition(DataConnectionConfigItem dataConnectionConfigItem)
        {
            this.dataConnectionConfigItem = dataConnectionConfigItem;
        }

        private bool addToEntities;
        private bool isPersisted;

        public bool AddToEntities
        {
            get { return this.addToEntities; }
            set { this.addToEntities = value; }
        }

        public bool IsPersisted
        {
            get { return this.isPersisted; }
            set { this.isPersisted = value; }
        }

        public virtual Type DataType
        {
            // Null until a tabular definition is assigned. The setter always throws because the
            // type is derived, not stored.
            get { return this._TabularDataDefinition?.DataType; }
            set { throw new NotSupportedException(); }
        }

        public virtual TabularDataDefinition TabularDataDefinition
        {
            get { return this._TabularDataDefinition; }
            set { this._TabularDataDefinition = value; }
        }

        public IEnumerable GetEnumerable()
        {
            // A new Converter is created on every call. Null is passed as the second argument, and
            // the definition current at call time is used.
            return new Converter().Convert(dataConnectionConfigItem, null, _TabularDataDefinition);
        }
    }
}

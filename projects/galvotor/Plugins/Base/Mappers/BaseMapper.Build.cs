/*
 * Turns records from storage, from an IQueryableDataSource or from an in-memory sequence into
 * mapped entities, one per record and lazily. Each method stores the record in CurrentRecord
 * before it calls ApplyMapping with the same mapping container and entity argument, so that
 * property is state shared across all enumerations of one mapper. The storage-backed methods first
 * build a QueryDefinitionHolder from their mapping containers. Its entity policy and ORM type
 * mapping then drive the storage query.
 */
namespace galvotor.Plugins.Base.Mappers
{
    using System.Collections;
    using System.Collections.Generic;
    using galvotor.Library.ConfigItems.Config.ConfigItems;
    using galvotor.Library.Mapping;
    using galvotor.Plugins.Base.Helpers;
    using galvotor.Storage;

    public partial class BaseMapper<T, E> where E : class
    {
        /// <summary>
        /// It is assigned just before each ApplyMapping call, so during mapping it holds the record
        /// in progress. After enumeration it keeps the last record. If two enumerations on one
        /// mapper are interleaved, it holds whichever record was assigned last.
        /// </summary>
        public virtual T CurrentRecord { get; set; }

        public IEnumerable<E> BuildWithStorage(
            IStorage childStorage, 
            List<FilterConfigItem> filteringConfigs,
            MappingContainerWithCondition mappingContainer,
            E entity,
            IEnumerable<MappingContainer> dataLookupMappingContainers = null,
            IReadOnlyCollection<FilterConfigItem> additionalFilteringConfigs = null,
            IReadOnlyCollection<OrderByConfiguration> orderBy = null,
            string stringyfiedWhereCondition = null,
            Dictionary<string, bool> excludeFromSelect = null)
        {
            // The primary container comes first and lookup containers are appended, so the query
            // definition covers the fields of both.
            List<MappingContainer> mappingContainers = new List<MappingContainer>();
            mappingContainers.Add( mappingContainer );

            if( dataLookupMappingContainers != null )
            {
                mappingContainers.AddRange( dataLookupMappingContainers );
            }

            // The merged list is used only to build the query definition. When both inputs are
            // null, an empty list is passed.
            List<FilterConfigItem> filterConfigItems = new List<FilterConfigItem>();

            if( filteringConfigs != null )
            {
                filterConfigItems.AddRange( filteringConfigs );
            }

            if( additionalFilteringConfigs != null )
            {
                filterConfigItems.AddRange( additionalFilteringConfigs );
            }

            QueryDefinitionHolder queryDefinitionHolder = QueryDefinitionHelper.GetDefinitionHolderFromMappingContainer(
                childStorage,
                mappingContainers,
                filterConfigItems,
                null,
                null,
                excludeFromSelect);

            // Only the primary filteringConfigs become where conditions, and only those whose
            // Value has a non-empty DynamicLinqFormat. For example, three filters, one with a null
            // Value and one with an empty format, give one condition. Additional filters shape the
            // definition but add no condition.
            List<string> filteringConditions = new List<string>();

            if( filteringConfigs != null )
            {
                foreach( FilterConfigItem filteringConfig in filteringConfigs )
                {
                    if( filteringConfig.Value != null && string.IsNullOrEmpty( filteringConfig.Value.DynamicLinqFormat ) == false )
                    {
                        filteringConditions.Add( filteringConfig.Value.DynamicLinqFormat );
                    }
                }
            }

            // The query runs only when the consumer starts enumerating, and each row is cast to T.
            foreach( T record in childStorage.GetIqueryableDataSource<T>(
                filteringConditions,
                queryDefinitionHolder.EntityPolicy,
                queryDefinitionHolder.OrmTypeInfoMapping) )
            {
                this.CurrentRecord = record;

                // The same entity argument is passed for every record.
                E result = this.ApplyMapping( mappingContainer, entity, record );
                yield return result;
            }
        }

        public IEnumerable<E> BuildFromMappingContainerWithIQueryableDataSource(
            IQueryableDataSource dataSource,
            string stringyfiedWhereCondition,
            bool applyWhereCondition,
            MappingContainerWithCondition mappingContainer,
            E entity,
            Dictionary<string, bool> excludeFromSelect = null)
        {
            // No query definition is built here. The data source applies the condition string
            // according to applyWhereCondition.
            foreach( T record in dataSource.GetIqueryableDataSourceFromIqueryableDataSource<T>(
                stringyfiedWhereCondition,
                applyWhereCondition ) )
            {
                this.CurrentRecord = record;
                E result = this.ApplyMapping( mappingContainer, entity, record );
                yield return result;
            }
        }

        public IEnumerable<E> BuildFromMappingContainerWithIEnumerable( IEnumerable data, MappingContainerWithCondition mappingContainer, E entity )
        {
            // The foreach casts each untyped item to T. An item of another type throws
            // InvalidCastException at that point of enumeration.
            foreach( T record in data )
            {
                this.CurrentRecord = record;
                E result = this.ApplyMapping( mappingContainer, entity, record );
                yield return result;
            }
        }

        public IEnumerable<E> BuildFromMappingContainerWithIEnumerable(
            IStorage childStorage,
            List<string> filteringConditions,
            MappingContainerWithCondition mappingContainer,
            E entity )
        {
            // Only the primary container is used and no filter configs are given. Filtering comes
            // solely from the caller's ready-made condition strings.
            List<MappingContainer> mappingContainers = new List<MappingContainer>();
            mappingContainers.Add( mappingContainer );

            QueryDefinitionHolder queryDefinitionHolder = QueryDefinitionHelper.GetDefinitionHolderFromMappingContainer(
                childStorage,
                mappingContainers,
                null,
                null,
                null);

            foreach( T record in childStorage.GetIqueryableDataSource<T>(
                filteringConditions,
                queryDefinitionHolder.EntityPolicy,
                queryDefinitionHolder.OrmTypeInfoMapping) )
            {
                this.CurrentRecord = record;
                E result = this.ApplyMapping( mappingContainer, entity, record );
                yield return result;
            }
        }
    }
}

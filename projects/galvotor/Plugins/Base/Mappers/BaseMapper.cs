using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Logging;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.Extensions;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Helpers;
using galvotor.Library.BaseObjects;
using galvotor.Plugins.Base.DataProviders;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.Library.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Library.Orm;
using IQToolkit.Data;
using galvotor.Storage;

namespace galvotor.Plugins.Base.Mappers
{
    /// <summary>
    /// Maps source records of type T onto target entities of type E by running, in a fixed order,
    /// the load hook, post-load processors, the hook after them, mappings, post-mapping processors
    /// and the final hook.
    /// </summary>
    public partial class BaseMapper<T, E> where E : class
    {
        private IPluginConfigItemContainer _CurrentConfig;
        private IContractService _ContractService;
        private Type _TRegistered;
        private Type _ERegistered;


        /// <summary>
        /// Looks up the registered concrete types once so that each record does not need the lookup
        /// again.
        /// </summary>
        public BaseMapper(IPluginConfigItemContainer currentConfig, IContractService contractService)
        {
            // Save the config for use when doing things like property & code mapping
            _CurrentConfig = currentConfig;
            _ContractService = contractService;

            // And save information for greater performance
            _ERegistered = contractService.OrmTypeInfoContainer.GetActualType(typeof(E));
            _TRegistered = contractService.OrmTypeInfoContainer.GetActualType(typeof(T));
        }

        /// <summary>
        /// Maps a freshly created, default T instead of a loaded record, so only the processors and
        /// hooks supply values.
        /// </summary>
        public E GetDataStatic(MappingContainer currentMappingContainer, E destination = default(E))
        {
            var source = Activator.CreateInstance<T>();

            // A supplied destination is filled in and returned as it is; otherwise a new instance
            // of the registered type of E is created.
            if (destination == null)
            {
                destination = (E)Activator.CreateInstance(_ERegistered);
            }

            // Is there something special we need to do after the data has been retrieved?
            OnLoaded(ref source, currentMappingContainer);

            // Apply the PostLoadProcessors defined for this class, typically used for code mapping, because code mapping is not done in the DiskProvider/FixedLengthTextParser
            ApplyPostLoadedProcessors(ref source, currentMappingContainer);

            // Allow for further processing after the postload processors are applied
            OnPostLoadProcessorsApplied(ref source, currentMappingContainer);

            // Apply the various mappers given
            ApplyMappings(ref source, ref destination, currentMappingContainer);

            // Apply the PostMappings post processors given (if any)
            ApplyPostMappingsProcessors(source, ref destination, currentMappingContainer);

            // Allow for further, last processing
            OnMappingsApplied(source, ref destination, currentMappingContainer);

            // Set after mapping, unlike the storage overloads, which set it before the hooks run.
            CurrentRecord = source;

            return destination;
        }

        /// <summary>
        /// Yields one mapped entity per element of data.
        /// </summary>
        public IEnumerable<E> GetData(IEnumerable data, MappingContainer currentMappingContainer, E destination = default(E))
        {
            foreach (var record in data)
            {
                // When a destination is passed, every yield returns that same object filled in
                // again.
                yield return ApplyMapping(currentMappingContainer, destination, (T)record);
            }
        }

        [Obsolete]
        public IEnumerable<E> GetData(IStorage storage, List<string> filters, MappingContainer currentMappingContainer, E destination = default(E))
        {
            var orderedExpression = (from p in storage.CreateQuery<T>() orderby (p.GetType()).Name select p).Expression;

            var query = Extensions.GetWhereExpression(filters, orderedExpression, storage.CreateQuery<T>().Expression);
            var results = storage.CreateQuery<T>(query);

            foreach (T record in results)
            {
                if (destination != null)
                {
                    yield return GetDataStatic(currentMappingContainer, destination);
                }
                else
                {
                    yield return GetDataStatic(currentMappingContainer);
                }
            }
        }

        public IEnumerable<E> GetData(IStorage storage, MappingContainer currentMappingContainer)
        {
            return GetData(
                storage,
                new List<FilterConfigItem>(),
                currentMappingContainer,
                default(E)
            );
        }

        public IEnumerable<E> GetData(IStorage storage, MappingContainer currentMappingContainer, E destination)
        {
            return GetData(
                storage,
                new List<FilterConfigItem>(),
                currentMappingContainer,
                destination
            );
        }

        public IEnumerable<E> GetData(IStorage storage, FilterConfigItem filter, MappingContainer currentMappingContainer)
        {
            return GetData(
                storage,
                new List<FilterConfigItem> { filter },
                currentMappingContainer,
                default(E)
            );
        }

        public IEnumerable<E> GetData(IStorage storage, FilterConfigItem filter, MappingContainer currentMappingContainer, E destination = default(E))
        {
            return GetData(
                storage,
                new List<FilterConfigItem> { filter },
                currentMappingContainer,
                destination
            );
        }

        public IEnumerable<E> GetData(
            IStorage storage,
            List<FilterConfigItem> filters,
            MappingContainer currentMappingContainer,
            E destination = default(E),
            List<MappingContainer> additionalMappings = null,
            List<FilterConfigItem> additionalFilters = null,
            EntityPolicy preConfiguredPolicy = null
        )
        {
            // Sorting by the runtime type name groups records of each concrete subtype together.
            var orderedQuery = from p in storage.CreateQuery<T>() orderby ((T)p).GetType().Name select p;

            var orderedExpression = orderedQuery.Expression;

            // The additional filters filter these results as well, on a copy so that the caller's
            // list stays as it is.
            if (additionalFilters != null)
            {
                filters = filters.Concat(additionalFilters).ToList();
            }

            var query = FilterOrderExpressionHelper.GetWhereExpression(orderedExpression, filters, preConfiguredPolicy);
            // Adds ordering taken from the code-mapping processors of the container.
            query = FilterOrderExpressionHelper.GetOrderExpression(query, MappingHelper.CollectProcessorsForType(currentMappingContainer, typeof(CodeMappingProcessor)), preConfiguredPolicy);

            var results = storage.CreateQuery<T>(query);

            // The extra mappings are added to the caller's container and stay there after the
            // enumeration ends.
            if (additionalMappings != null)
            {
                foreach (var addition in additionalMappings)
                {
                    currentMappingContainer.Add(addition);
                }
            }

            // The query runs lazily, once per enumeration, and the hooks run per record as the
            // caller iterates.
            foreach (T record in results)
            {
                var source = record;
                // With a shared destination, every yielded item is the same object, so a caller
                // that keeps the results sees only the last record's values.
                E destinationRecord = destination;
                if (destinationRecord == null)
                {
                    destinationRecord = (E)Activator.CreateInstance(_ERegistered);
                }

                // Bind the record to the instance variable in case we need to allow for more post-processing in the child class
                CurrentRecord = record;

                // Allow for child classes to do additional work on the source record for every record
                OnLoaded(ref source, currentMappingContainer);

                // Apply the PostLoadProcessors defined for this class, typically used for code mapping, because code mapping is not done in the DiskProvider/FixedLengthTextParser
                ApplyPostLoadedProcessors(ref source, currentMappingContainer);

                // Allow for further processing after the postload processors are applied
                OnPostLoadProcessorsApplied(ref source, currentMappingContainer);

                // Apply the various mappers given
                ApplyMappings(ref source, ref destinationRecord, currentMappingContainer);

                // Apply the PostMappings post processors given (if any)
                ApplyPostMappingsProcessors(source, ref destinationRecord, currentMappingContainer);

                // Allow for further, last processing
                OnMappingsApplied(source, ref destinationRecord, currentMappingContainer);

                yield return destinationRecord;
            }
        }

        public IEnumerable<E> GetData(IStorage _storage, IQueryable<T> dataSource, List<string> filters, MappingContainer currentMappingContainer, E destination = default(E))
        {
            // Sorts by a constant, the registered type name, so this clause puts the rows in no
            // particular order.
            var orderedExpression = (from p in dataSource orderby (_TRegistered).Name select p).Expression;

            // The where clause is built against a fresh storage query rather than against the
            // dataSource.
            var query = Extensions.GetWhereExpression(filters, orderedExpression, _storage.CreateQuery<T>().Expression);
            var results = _storage.CreateQuery<T>(query);

            foreach (T record in results)
            {
                yield return ApplyMapping(currentMappingContainer, destination, record);
            }
        }

        /// <summary>
        /// Applies the mappings of <paramref name="currentMappingContainer"/> on a single record of type <see cref="T"/>
        /// </summary>
        /// <param name="currentMappingContainer"></param>
        /// <param name="destination"></param>
        /// <param name="_record"></param>
        /// <returns></returns>
        public E ApplyMapping(MappingContainer currentMappingContainer, E destination, T _record)
        {
            // Bind the record to the instance variable in case we need to allow for more post-processing in the child class
            CurrentRecord = _record;

            var source = _record;

            if (destination == null)
            {
                destination = (E)Activator.CreateInstance(_ERegistered);
            }
            // Allow for child classes to do additional work on the source record for every record
            OnLoaded(ref source, currentMappingContainer);

            // Apply the PostLoadProcessors defined for this class, typically used for code mapping, because code mapping is not done in the DiskProvider/FixedLengthTextParser
            ApplyPostLoadedProcessors(ref source, currentMappingContainer);

            // Allow for further processing after the postload processors are applied
            OnPostLoadProcessorsApplied(ref source, currentMappingContainer);

            // Apply the various mappers given
            ApplyMappings(ref source, ref destination, currentMappingContainer);

            // Apply the PostMappings post processors given (if any)
            ApplyPostMappingsProcessors(source, ref destination, currentMappingContainer);

            // Allow for further, last processing
            OnMappingsApplied(source, ref destination, currentMappingContainer);


            return destination;
        }

        /// <summary>
        /// Hook for subclasses; runs before any processor and may replace the source.
        /// </summary>
        protected virtual void OnLoaded(ref T source, MappingContainer currentMappingContainer) { }

        protected virtual void OnPostLoadProcessorsApplied(ref T source, MappingContainer currentMappingContainer) { }

        /// <summary>
        /// Last hook; the destination may be replaced.
        /// </summary>
        protected virtual void OnMappingsApplied(T source, ref E destination, MappingContainer currentMappingContainer) { }

        // helper methods that hide the implementation details of MapperHelper from the actual plugin
        internal void ApplyPostLoadedProcessors(ref T source, MappingContainer currentMappingContainer)
        {
            // The code mapping service must implement ICodeMappingStore, otherwise the cast
            // throws.
            MapperHelper.ApplyPostLoadedProcessors(ref source, currentMappingContainer, _CurrentConfig, _ContractService.OrmTypeInfoContainer, _ContractService.CodeMappingService);
        }

        internal void ApplyMappings(ref T source, ref E destination, MappingContainer currentMappingContainer)
        {
            MapperHelper.ApplyMappings(ref source, ref destination, currentMappingContainer, _CurrentConfig, _ContractService.OrmTypeInfoContainer, _ContractService.CodeMappingService);
        }

        internal void ApplyPostMappingsProcessors(T source, ref E destination, MappingContainer currentMappingContainer)
        {
            MapperHelper.ApplyPostMappingsProcessors(source, ref destination, currentMappingContainer, _CurrentConfig, _ContractService.OrmTypeInfoContainer, _ContractService.CodeMappingService);
        }
    }
}

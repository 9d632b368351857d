/*
 * Contract for mappers that apply mapping containers to rows and save them. Rows come from a data
 * reader or any enumerable, go to a temp table or not, and are written by plain insert or
 * overwrite. The generic form saves typed records. Sources arrive as factories, not as open
 * sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using galvotor.Library.Mapping;
using galvotor.Plugins.Base.Enums;

namespace galvotor.Plugins.Base.DataProviders
{
    public interface IDbDataImportMapper
    {
        void ApplyMappingsAndSave(List<MappingContainer> mappingContainers, Func<IDataReader> dataReader, bool isTempTable, InsertMethodEnum insertMethod);

        void ApplyMappingsAndSave(List<MappingContainer> mappingContainers, Func<IEnumerable> dataSource, bool isTempTable, InsertMethodEnum insertMethod);

    }
    public interface IDbDataImportMapper<T>: IDbDataImportMapper where T : new()
    {
       /// <summary>
       /// Save the data
       /// </summary>
        void Save(Func<IEnumerable<T>> dataSource, bool isTempTable, InsertMethodEnum insertMethod);
    }
}

using galvotor.Common.Objects.CodeLists;
using galvotor.OffSite.Objects.Mapping;
using System;
using System.Collections.Generic;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Contract
{

    /// <summary>
    /// Lookup and caching for mappings, usable from Extensions
    /// </summary>
    public interface ICodeMappingService : ICodeMappingStore
    {
        /// <summary>
        /// Lookup a codelist in service
        /// </summary>
        /// <param name="codeListObjectType"></param>
        ICodeList GetCodeListInstance(Type codeListObjectType);
        /// <summary>
        /// Lookup all code mappings from db
        /// </summary>
        IEnumerable<OffSiteCodeMapping> GetAllCodeMappingsFromDb();
        /// <summary>
        /// Code mappings added from csv
        /// </summary>
        List<OffSiteCodeMapping> CodeMappingsToAdd { get; }

        /// <summary>
        /// Gets the mapped table definition from actiontype
        /// </summary>
        /// <param name="codeListObjectType"></param>
        string GetMappedTableDefinition(Type codeListObjectType);
        /// <summary>
        /// initialization
        /// </summary>
        /// <param name="contractService"></param>
        void Init(IContractService contractService);
        /// <summary>
        /// For control during debug - resets cache for codemapping table. Refetch all data from codemapping.
        /// </summary>
        void ClearCache();
        /// <summary>
        /// Store the mataData for the automap
        /// </summary>
        /// <param name="codeListObjectType"></param>
        /// <returns></returns>
        CodeListAutoMapSettings GetAutoMapSettings(Type codeListObjectType);
        /// <summary>
        /// Store the metadata for the automap
        /// </summary>
        /// <param name="codeListObjectType"></param>
        /// <param name="autoMapSettings"></param>
        void SaveAutoMapSettings(Type codeListObjectType, CodeListAutoMapSettings autoMapSettings);
        /// <summary>
        /// Perform automapping, if mapping has not been added for value.
        /// </summary>
        /// <param name="codeMapping"></param>
        /// <param name="settings"></param>
        bool AutoMap(OffSiteCodeMapping codeMapping, CodeListAutoMapSettings settings);
    }
}

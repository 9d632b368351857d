/*
 * Declares a code mapping processor with exactly three parameters: a code name, the table of
 * source entries, and the source fields used to compute the result entries. The definitions are
 * built once into a static list shared by all instances. Because the default base constructor is
 * used, the counts come from the overrides here. Execute returns null without reading any
 * parameter value.
 */
using galvotor.Library.Language.Objects.Attributes;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors.CodeMappingProcessors
{
    [LanguageDisplayName("Code mapping processor")]
    public class CodeMappingProcessor : BaseProcessor, ICodeMappingProcessor
    {
        /// <summary>
        /// Static, so the list is built on first access by any instance and then reused by all of
        /// them.
        /// </summary>
        private static List<ProcessorParameterDefinition> _processorParameterDefinitions;

        public CodeMappingProcessor()
        {
        }

        /// <summary>
        /// Minimum and maximum are both 3, so GetParameterDefinitionAt accepts indexes 0 to 2.
        /// </summary>
        public override int MinAmountOfParameters => 3;

        public override int MaxAmountOfParameters => 3;

        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                // The order of adds sets the index of each definition: codeName 0,
                // codeMappingEntries 1, nameValueSourceFields 2.
                if (_processorParameterDefinitions == null)
                {
                    _processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    ProcessorParameterDefinition pPD;

                    // CodeName
                    pPD = new ProcessorParameterDefinition();
                    pPD.Name = "codeName";
                    pPD.Description = "A name for the new code mapping field.";
                    _processorParameterDefinitions.Add(pPD);

                    // CodeMappingEntries
                    pPD = new ProcessorParameterDefinition();
                    pPD.Name = "codeMappingEntries";
                    pPD.Description = "The source data as a table structure.";
                    _processorParameterDefinitions.Add(pPD);

                    // NameValueSourceFields
                    pPD = new ProcessorParameterDefinition();
                    pPD.Name = "nameValueSourceFields";
                    pPD.Description = "A list of source fields that are used to compute the fields for the result entries for the computed code table.";
                    _processorParameterDefinitions.Add(pPD);
                }

                return _processorParameterDefinitions;
            }
        }

        public override object Execute()
        {
            return null;
        }
    }
}

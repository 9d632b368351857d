using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Context;

namespace galvotor.Library.TabularData.Processors
{
    /// <summary>
    /// Base of the processors that work on the rows of a document; TabularDataContext is set
    /// before Execute runs.
    /// </summary>
    public abstract class BaseTabularDataContextProcessor : BaseProcessor, ITabularDataContextProcessor
    {
        protected BaseTabularDataContextProcessor()
        {
        }

        protected BaseTabularDataContextProcessor(params ProcessorParameterDefinition[] processorParameterDefinitions)
            : base(processorParameterDefinitions)
        {
        }

        protected BaseTabularDataContextProcessor(int minAmountOfParameters, int maxAmountOfParameters, params ProcessorParameterDefinition[] processorParameterDefinitions)
            : base(minAmountOfParameters, maxAmountOfParameters, processorParameterDefinitions)
        {
        }

        public ITabularDataContext TabularDataContext { get; set; }
    }
}

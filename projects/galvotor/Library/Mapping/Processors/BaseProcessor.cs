/*
 * Holds the state shared by every processor: a list of parameter values filled in by the caller,
 * the parameter definitions, and the minimum and maximum parameter counts. A subclass either
 * passes definitions to a constructor, which then sets both counts, or uses the default
 * constructor and overrides the definition and count properties. Execute is left to subclasses.
 * Lazily evaluated parameters sit in ParameterValues as Func<object> entries and run only when a
 * subclass asks for them by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace galvotor.Library.Mapping.Processors
{
    public abstract class BaseProcessor : IProcessor
    {

        /// <summary>
        /// Both counts stay zero, so GetParameterDefinitionAt rejects every index unless the
        /// subclass overrides MaxAmountOfParameters.
        /// </summary>
        public BaseProcessor()
        {
            _minAmountOfParameters = 0;
            _maxAmountOfParameters = 0;
        }

        #region Ctor

        /// <summary>
        /// Fixed-arity form: passing two definitions sets both the minimum and the maximum to 2.
        /// </summary>
        public BaseProcessor(params ProcessorParameterDefinition[] processorParameterDefinitions)
            :
            this(processorParameterDefinitions.Length, processorParameterDefinitions.Length, processorParameterDefinitions)
        {
        }

        public BaseProcessor(int minAmountOfParameters, int maxAmountOfParameters, params ProcessorParameterDefinition[] processorParameterDefinitions)
        {
            _minAmountOfParameters = minAmountOfParameters;
            _maxAmountOfParameters = maxAmountOfParameters;

            ProcessorParameterDefinitions.AddRange(processorParameterDefinitions);
        }

        #endregion Ctor

        #region Fields

        private int _minAmountOfParameters; private int _maxAmountOfParameters;

        #endregion Fields

        #region Functions

        public abstract object Execute();

        #endregion Functions

        #region Properties

        private List<object> _parameterValues = new List<object>();
        public List<object> ParameterValues { get => _parameterValues; set => _parameterValues = value; }

        private readonly List<ProcessorParameterDefinition> _parameterDefinitions = new List<ProcessorParameterDefinition>();
        public virtual List<ProcessorParameterDefinition> ProcessorParameterDefinitions => _parameterDefinitions;

        /// <summary>
        /// A new collection is built on each read and wraps the bounds-checked lookup below.
        /// </summary>
        public ProcessorParameterCollection ProcessorParameterDefinition
        {
            get
            {
                return new ProcessorParameterCollection(GetParameterDefinitionAt);
            }
        }

        /// <summary>
        /// Rejects indexes outside 0 to MaxAmountOfParameters minus one. Because the check reads
        /// the virtual property, a subclass maximum of 99 allows indexes 0 to 98.
        /// </summary>
        private ProcessorParameterDefinition GetParameterDefinitionAt(int index)
        {
            if (index >= this.MaxAmountOfParameters || index < 0)
            {
                throw new IndexOutOfRangeException("The parameter name or index could not be found.");
            }

            return this.GetProcessorParameterDefinition(index);
        }

        protected virtual ProcessorParameterDefinition GetProcessorParameterDefinition(int index)
        {
            if (index < this.ProcessorParameterDefinitions.Count)
            {
                return this.ProcessorParameterDefinitions[index];
            }

            // An index within the maximum but past the stored definitions gets a definition named
            // by its one-based position, so index 3 gives "4".
            return new ProcessorParameterDefinition { Name = $"{index + 1}" };
        }

        public virtual int MinAmountOfParameters => _minAmountOfParameters;

        public virtual int MaxAmountOfParameters => _maxAmountOfParameters;

        #endregion Properties

        #region Methods

        /// <summary>
        /// A lazy entry must be a Func&lt;object&gt;, and its delegate runs again on every call. An
        /// entry of another type throws InvalidCastException, and a null entry throws
        /// NullReferenceException.
        /// </summary>
        protected object GetLazyEvaluatedParameterValue(int index)
        {
            return ((Func<object>)ParameterValues[index])();
        }

        #endregion Methods
    }
}

using galvotor.Library.Converters;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Processors;
using System;
using System.Linq.Expressions;

namespace galvotor.Library.TabularData.Processors
{
    /// <summary>
    /// Builds field expressions in code: a processor with its parameters.
    /// </summary>
    public static class ExpressionBuilder
    {
        /// <summary>
        /// A processor of class TProcessor whose parameters the build action adds, in order.
        /// </summary>
        public static ProcessorMappingObject CreateProcessor<TProcessor>(Action<ProcessorExpressionBuilder> build)
            where TProcessor : IProcessor
        {
            var processor = new ProcessorMappingObject
            {
                ObjectType = new TypeDescriptor { ObjectType = ObjectTypeEnum.ProcessorType, TypeHolder = typeof(TProcessor), ObjectId = typeof(TProcessor).FullName }
            };

            build?.Invoke(new ProcessorExpressionBuilder(processor));
            return processor;
        }
    }

    /// <summary>
    /// Adds the parameters of a processor; the selector names the parameter (x => x.Column), its
    /// position is the order of the Add calls.
    /// </summary>
    public class ProcessorExpressionBuilder
    {
        private readonly ProcessorMappingObject processor;

        public ProcessorExpressionBuilder(ProcessorMappingObject processor)
        {
            this.processor = processor;
        }

        /// <summary>
        /// A fixed value.
        /// </summary>
        public ProcessorExpressionBuilder Add<TValue>(Expression<Func<ProcessorParameterSelector, TValue>> parameter, TValue value)
        {
            var fixedValue = new FixedValueMappingObject
            {
                ObjectType = new TypeDescriptor { ObjectType = ObjectTypeEnum.FixedValue, TypeHolder = typeof(TValue), ObjectId = typeof(TValue).FullName },
                ObjectValue = JsonConverter.SerializeObject(value)
            };
            return Add(fixedValue);
        }

        /// <summary>
        /// The value of another expression (e.g. a processor).
        /// </summary>
        public ProcessorExpressionBuilder Add<TValue>(Expression<Func<ProcessorParameterSelector, TValue>> parameter, MappingObject expression)
        {
            return Add(expression);
        }

        private ProcessorExpressionBuilder Add(MappingObject mappingObject)
        {
            processor.Parameters.Add(new MappingObjectContainer(mappingObject));
            return this;
        }
    }

    /// <summary>
    /// The names of processor parameters, for the selectors of ProcessorExpressionBuilder.Add.
    /// </summary>
    public sealed class ProcessorParameterSelector
    {
        private ProcessorParameterSelector()
        {
        }

        /// <summary>
        /// The input value of a processor.
        /// </summary>
        public string Value => null;

        /// <summary>
        /// A column ordinal.
        /// </summary>
        public int Column => 0;
    }
}

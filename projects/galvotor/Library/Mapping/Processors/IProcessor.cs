/*
 * Contract for a processor: callers fill ParameterValues within the min–max counts, then call
 * Execute, which reads those values and returns the result.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors
{
    public interface IProcessor
    {
		int MinAmountOfParameters { get; }

		int MaxAmountOfParameters { get; }

		ProcessorParameterCollection ProcessorParameterDefinition { get; }

		List<Object> ParameterValues { get; set; }

		object Execute();
    }
}

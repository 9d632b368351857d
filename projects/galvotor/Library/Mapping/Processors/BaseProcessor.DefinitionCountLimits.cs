/*
 * Base for IProcessor implementations that declares no parameters: both definition properties
 * return null, both count limits come from the definitions list's length, and Execute throws
 * NotSupportedException, so a subclass must override Execute before it can run.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors
{
	[galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("ObjectTypeProcessor")]
	[galvotor.Library.Language.Objects.Attributes.LanguageDescriptionAttribute("ObjectTypeProcessorDescription")]
	public abstract class BaseProcessor : IProcessor
	{
		public virtual List<ProcessorParameterDefinition> ProcessorParameterDefinitions
		{
			get
			{
				// standaard kan een processor er niks uit halen.
				// dit kan van processor naar processor verschillen.
				return null;
			}
		}

		public virtual ProcessorParameterCollection ProcessorParameterDefinition
		{
			get
			{
				return null;
			}
		}

		public List<object> ParameterValues
		{
			get;set;
		}

		public virtual int MinAmountOfParameters
		{
			get
			{
				// A null list gives 0; a one-entry list gives 1 for both limits unless a subclass
				// overrides them, as the trim processors do with 1 and 99.
				return this.ProcessorParameterDefinitions != null ? this.ProcessorParameterDefinitions.Count : 0;
			}
		}

		public virtual int MaxAmountOfParameters
		{
			get
			{
				return this.ProcessorParameterDefinitions != null ? this.ProcessorParameterDefinitions.Count : 0;
			}
		}

		public virtual object Execute()
		{
			throw new NotSupportedException();
		}
	}
}

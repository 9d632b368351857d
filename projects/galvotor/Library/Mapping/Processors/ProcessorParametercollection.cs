using galvotor.Library.ConfigItems;
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors
{
	[LanguageDisplayNameAttribute("ProcessorParameterCollection")]
	[LanguageDescriptionAttribute("ProcessorParameterCollectionDescription")]
	public class ProcessorParameterCollection : List<ProcessorParameterDefinition>
	{
		private readonly Func<int, ProcessorParameterDefinition> getParameterDefinition;

		public ProcessorParameterCollection()
		{
		}

		/// <summary>
		/// A collection whose indexer asks the processor for the definition at each index, so
		/// processors with a variable number of parameters need no list of them.
		/// </summary>
		public ProcessorParameterCollection(Func<int, ProcessorParameterDefinition> getParameterDefinition)
		{
			this.getParameterDefinition = getParameterDefinition;
		}

		public new ProcessorParameterDefinition this[int index]
		{
			get
			{
				return getParameterDefinition != null ? getParameterDefinition(index) : base[index];
			}
		}
	}
}

using galvotor.Library.ConfigItems;
using galvotor.Library.Contracts;
using galvotor.Library.Language.Objects.Attributes;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors
{
	[LanguageDisplayNameAttribute("ProcessorParameterCollection")]
	[LanguageDescriptionAttribute("ProcessorParameterCollectionDescription")]
	public class ProcessorParameterCollection : List<ProcessorParameterDefinition>
	{
	}
}

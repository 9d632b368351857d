using galvotor.Library.ConfigItems;
using galvotor.Library.Contracts;
using galvotor.Library.Language.Objects.Attributes;
using System;

namespace galvotor.Library.Mapping.Processors
{
	[LanguageDisplayNameAttribute("ProcessorParameterFlags")]
	[LanguageDescriptionAttribute("ProcessorParameterFlagsDescription")]
	[Flags]
	public enum ProcessorParameterFlags
    {
		LanguageCulture = 0b_0000_0001,
    }

	/// <summary>
	/// Describes one parameter of a processor, for display and defaults.
	/// </summary>
	public class ProcessorParameterDefinition
    {
		[LanguageDisplayNameAttribute("Name")]
		[LanguageDescriptionAttribute("NameDescription")]
		public virtual string Name
		{
			get; set;
		}

		[LanguageDisplayName("Description")]
		[LanguageDescription("DescriptionDescription")]
		public virtual string Description
		{
			get; set;
		}

		[LanguageDisplayName("Flags")]
		[LanguageDescription("FlagsDescription")]
		public virtual ProcessorParameterFlags Flags
		{
			get; set;
		}

		[LanguageDisplayName("DefaultValue")]
		[LanguageDescription("DefaultValueDescription")]
		public virtual Object DefaultValue
		{
			get;set;
		}
    }
}

/*
 * Describes one processor parameter through plain settable virtual properties: a name,
 * description, flags, a lazy-evaluation switch and a default value, none of them validated.
 */
using galvotor.Library.ConfigItems;
using galvotor.Library.Language.Objects.Attributes;
using System;

namespace galvotor.Library.Mapping.Processors
{
	[LanguageDisplayNameAttribute("ProcessorParameterFlags")]
	[LanguageDescriptionAttribute("ProcessorParameterFlagsDescription")]
	[Flags]
	public enum ProcessorParameterFlags
    {
		/// <summary>
		/// The only defined bit; combine future bits with OR, and zero means no flag.
		/// </summary>
		LanguageCulture = 0b_0000_0001,
    }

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
			// Stays zero when unset, as it does in the definitions the trim processors build.
			get; set;
		}

		/// <summary>
		/// When true the processor gets a Func&lt;object&gt; for this parameter and decides itself
		/// whether and when the value is computed.
		/// </summary>
		[LanguageDisplayName("IsLazyEvaluated")]
		[LanguageDescription("IsLazyEvaluatedDescription")]
		public virtual bool IsLazyEvaluated
		{
			// False unless set; the trim processors never set it.
			get; set;
		}

		[LanguageDisplayName("DefaultValue")]
		[LanguageDescription("DefaultValueDescription")]
		public virtual Object DefaultValue
		{
			// Any object or null; nothing here checks it against a parameter type.
			get;set;
		}
    }
}

/*
 * Flag set of plugin phases; powers of two, so values combine.
 */
using System;

namespace galvotor.Plugins.Base.Actions
{
	[Flags()]
	public enum DoNotEncapsulateInTransaction
	{
		None = 0,
		Import = 1,
		Validate = 2,
		Export = 4,
		PostImport = 8,
		FixedPostImport = 16
	}
}

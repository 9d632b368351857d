/*
 * Distinct single-bit flags that combine with bitwise OR; Default is zero, meaning no flag is set.
 */
using System;

namespace galvotor.Library.Mapping
{
	[Flags]
	public enum MappingFlags
	{
		Default =	0b_0000_0000,
		ReadOnly =	0b_0000_0001,
		RunAllways =	0b_0000_0010,
		SystemRequired = 0b_0000_0100,
		PrefixPluginCode = 0b_0000_1000,
		IsDimension = 0b_0001_0000
	}
}

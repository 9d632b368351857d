/*
 * Holds nested constant groups for property values; System supplies the Flags attribute used
 * below.
 */
using System;

namespace fendevio.data.oledb
{
	public static class OleDbPropertiesValues
	{
		public static class NetProvider
		{
			[Flags] public enum NestedTransRules : int
				{
				None = 0,
				AllowImplicitCommit = 0x1
				} // NestedTransRules
		} // NetProvider
	} // OleDbPropertiesValues
} // fendevio.data.oledb

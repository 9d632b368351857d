/*
 * Describes a class to be generated: its name, base type, position and property definitions, along
 * with ORM-related flags.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.Compilation.Objects
{
	public class CompileClassDefinition
	{
		private List<CompilePropertyDefinition> compilePropertyDefinitions;

		public string ClassName{ get; set; }
		public Type InheritsFromType { get; set; }
		public int Ordinal { get; set; }
		/// <summary>
		/// The getter creates the list on first use, even after null was set, so callers can add to
		/// it directly.
		/// </summary>
		public List<CompilePropertyDefinition> CompilePropertyDefinitions
		{
			get
			{
				if (compilePropertyDefinitions == null)
				{
					compilePropertyDefinitions = new List<CompilePropertyDefinition>();
				}
				return compilePropertyDefinitions;
			}
			set { compilePropertyDefinitions = value; }
		}

		public bool IsOrmType { get; set; }
		public bool IsEntity { get; set; }
		public bool IsPersisted { get; set; }
	}
}

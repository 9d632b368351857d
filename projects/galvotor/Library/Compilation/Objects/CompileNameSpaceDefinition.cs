/*
 * Groups class definitions under a namespace name. The class list is created on first read, so it
 * is never null when read.
 */
using System.Collections.Generic;

namespace galvotor.Library.Compilation.Objects
{
	public class CompileNameSpaceDefinition
	{
		private List<CompileClassDefinition> compileClassDefinitions;

		public string NameSpaceName { get; set; }
		public List<CompileClassDefinition> CompileClassDefinitions
		{
			get
			{
				if (compileClassDefinitions == null)
				{
					compileClassDefinitions = new List<CompileClassDefinition>();
				}
				return compileClassDefinitions;
			}
			set { compileClassDefinitions = value; }
		}
	}
}

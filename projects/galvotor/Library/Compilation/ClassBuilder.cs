using System.Linq;
using System.Text;
using galvotor.Library.Compilation.Objects;
using galvotor.Library.Compilation.Templates;

namespace galvotor.Library.Compilation
{
	/// <summary>
	/// Turns a namespace definition into C# source text for CompilationClass.Compile, built from
	/// the ClassBuilderHelper pieces.
	/// </summary>
	public static class ClassBuilder
	{
		/// <summary>
		/// Classes and their properties are written in Ordinal order. A property with a System.Type
		/// uses it; otherwise its PropertyTypeFullName is written as given.
		/// </summary>
		public static string BuildClassString(CompileNameSpaceDefinition nameSpaceDefinition)
		{
			StringBuilder code = new StringBuilder();
			code.AppendLine(ClassBuilderHelper.StartNameSpace(nameSpaceDefinition.NameSpaceName));
			foreach (CompileClassDefinition classDefinition in nameSpaceDefinition.CompileClassDefinitions.OrderBy(c => c.Ordinal))
			{
				code.AppendLine(ClassBuilderHelper.StartClass(classDefinition.ClassName, classDefinition.InheritsFromType));
				code.AppendLine("{");
				foreach (CompilePropertyDefinition propertyDefinition in classDefinition.CompilePropertyDefinitions.OrderBy(p => p.Ordinal))
				{
					if (propertyDefinition.PropertyType != null)
					{
						code.AppendLine(ClassBuilderHelper.GetProperty(propertyDefinition.PropertyName, propertyDefinition.PropertyType));
					}
					else
					{
						code.AppendLine(ClassBuilderHelper.GetProperty(propertyDefinition.PropertyName, propertyDefinition.PropertyTypeFullName));
					}
				}
				code.AppendLine(ClassBuilderHelper.EndClass(classDefinition.ClassName));
			}
			code.AppendLine(ClassBuilderHelper.EndNameSpace(nameSpaceDefinition.NameSpaceName));
			return code.ToString();
		}
	}
}

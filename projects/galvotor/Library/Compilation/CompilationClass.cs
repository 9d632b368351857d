using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using galvotor.Library.Assemblies;

namespace galvotor.Library.Compilation
{
	/// <summary>
	/// Compiles C# source text at runtime into an in-memory assembly that references the core
	/// library, LINQ and the assembly holding the ORM base class OfflineGuidPrimaryKey.
	/// </summary>
	public static class CompilationClass
	{
		static CompilationClass()
		{
			// Touching an ImmutableArray type makes the build copy System.Collections.Immutable
			// next to this library, which Roslyn needs when it runs.
			AssemblyFunctions.UseTypeToForceCopyLocal(typeof(System.Collections.Immutable.ImmutableArray));
		}

		public static Assembly Compile(string code)
		{
			// Compiles with only the default references.
			return Compile(code, null);
		}
		public static Assembly Compile(string code, List<Assembly> referencedAssemblies)
		{
			// Null, empty or whitespace-only source yields null rather than an empty assembly.
			if (string.IsNullOrWhiteSpace(code))
			{
				return null;
			}
			// Parse

			SyntaxTree parsedSyntaxTree = CSharpSyntaxTree.ParseText(code);


			// Generate assembly name.

			string assemblyName = System.IO.Path.GetRandomFileName();


			// Initialize.

			Type ormBaseType;
			// The ORM base class of the entities; its assembly holds the ORM attributes as well.
			ormBaseType = typeof(galvotor.Library.Orm.Interfaces.OfflineGuidPrimaryKey);
			List<MetadataReference> references = new List<MetadataReference>
			{
				MetadataReference.CreateFromFile(typeof(object).Assembly.Location),
				MetadataReference.CreateFromFile(typeof(Enumerable).Assembly.Location),
				MetadataReference.CreateFromFile(ormBaseType?.Assembly.Location)
			};

			// Each extra assembly must have a file on disk; Location is empty for in-memory
			// assemblies.
			if (referencedAssemblies != null)
			{
				foreach (var asm in referencedAssemblies)
				{
					references.Add(MetadataReference.CreateFromFile(asm.Location));
				}
			}
			CSharpCompilation compilation = CSharpCompilation.Create(assemblyName, new[] { parsedSyntaxTree },
				references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)
			);


			// Save assembly.

			using (MemoryStream memoryStream = new MemoryStream())
			{
				EmitResult result = compilation.Emit(memoryStream);

				if (!result.Success) // Check if compilation and code generation is successful.
				{
					// Only errors and warnings promoted to errors are reported; plain warnings do
					// not reach the message.
					IEnumerable<Diagnostic> failuresDiagnostics = result.Diagnostics.Where(diagnostic => diagnostic.IsWarningAsError || diagnostic.Severity == DiagnosticSeverity.Error);
					string error = string.Empty;
					foreach (Diagnostic diagnostic in failuresDiagnostics)
					{
						error += "\n" + diagnostic.GetMessage();
						Console.Error.WriteLine("{0}: {1}", diagnostic.Id, diagnostic.GetMessage());
					}
					// All error messages are joined with newlines into one exception, after each
					// one is also written to standard error.
					throw new Exception("Unsuccessful compile: " + error);
				}


				memoryStream.Seek(0, SeekOrigin.Begin);

				// The emitted bytes are loaded straight from memory, so the assembly has no file
				// location and cannot itself be used as a reference in a later compile.
				return Assembly.Load(memoryStream.ToArray());
			}
		}
	}
}

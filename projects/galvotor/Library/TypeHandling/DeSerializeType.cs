/*
 * Turns class descriptions into C# source text and compiles that text in memory into a new
 * assembly. DeSerialize opens an outer GeneratedCodeArtifacts namespace and, inside it, a
 * namespace named after a fresh GUID. It then has Append_Class write each class and
 * Append_Property each auto-property into the shared StringBuilder, and GeneratePrivate compiles
 * the whole text. Every class name, property name and type name first passes through
 * CheckIdentifier or CheckTypeName, so text that isn't a plain identifier or a dotted type name
 * throws ArgumentException while the source is being built.
 */
using galvotor.Library.TypeHandling.Classes;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace galvotor.Library.TypeHandling
{
    public static class DeSerializeType
    {
        public static Assembly DeSerialize(IEnumerable<ClassContainer> source)
        {
            StringBuilder codeBuilder = new StringBuilder(@"using System;
using System.Collections.Generic;
using System.Linq;

");
            codeBuilder.AppendLine();
            codeBuilder.AppendLine(@"namespace GeneratedCodeArtifacts
{");

            string namespaceName;

            // A new GUID on each call gives each generated assembly its own inner namespace, so
            // classes from separate calls never share a full name; the dashes are removed because
            // they aren't legal in an identifier.
            var guid = Guid.NewGuid();
            namespaceName = @"GeneratedCodeArtifacts" + guid.ToString().Replace("-", string.Empty);

            codeBuilder.AppendLine($@"namespace {namespaceName}");
            codeBuilder.AppendLine(@"{");
            foreach (var t in source)
            {
                Append_Class(ref codeBuilder, t, namespaceName);
            }
            codeBuilder.AppendLine(@"}");
            // Closes the outer GeneratedCodeArtifacts namespace.
            codeBuilder.AppendLine(@"}");


            return GeneratePrivate(codeBuilder);
        }

        private static Assembly GeneratePrivate(StringBuilder codeBuilder)
        {
            CodeDomProvider cdp = CodeDomProvider.CreateProvider("CSharp");

            CompilerParameters compilerParameters = new CompilerParameters
            {
                GenerateInMemory = true
            };

            // Only System.dll and System.Core.dll (for the System.Linq import) are referenced, so
            // generated property types must resolve from them or mscorlib.
            compilerParameters.ReferencedAssemblies.Add("System.dll");
            compilerParameters.ReferencedAssemblies.Add("System.Core.dll");

            compilerParameters.IncludeDebugInformation = false;

            CompilerResults cr = cdp.CompileAssemblyFromSource(compilerParameters, codeBuilder.ToString());

            return cr.CompiledAssembly;
        }

        /// <summary>
        /// Rejects null, empty or any name CodeGenerator won't accept as a language-independent
        /// identifier, e.g. "Order" passes while "Order Line" or "System.Int32" throws; returning
        /// the name lets callers check it inline while appending text.
        /// </summary>
        private static string CheckIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name) || !CodeGenerator.IsValidLanguageIndependentIdentifier(name))
            {
                throw new ArgumentException("Invalid identifier: " + name);
            }
            return name;
        }

        /// <summary>
        /// Accepts a dotted type name with one trailing "?" or "[]" and returns it unchanged:
        /// "System.Int32?" is checked as "System" and "Int32". Only one suffix is stripped, so
        /// "System.Int32?[]" leaves the part "Int32?" and throws. Null becomes empty, splits into
        /// one empty part and throws too.
        /// </summary>
        private static string CheckTypeName(string name)
        {
            string core = name ?? string.Empty;
            if (core.EndsWith("?"))
            {
                core = core.Substring(0, core.Length - 1);
            }
            else if (core.EndsWith("[]"))
            {
                core = core.Substring(0, core.Length - 2);
            }
            foreach (var part in core.Split('.'))
            {
                CheckIdentifier(part);
            }
            return name;
        }

        /// <summary>
        /// Writes one public class with an auto-property for each PropertyContainer, in the order
        /// Properties yields them.
        /// </summary>
        private static void Append_Class(ref StringBuilder codeBuilder, ClassContainer t, string namespaceName)
        {
            codeBuilder.AppendLine(@"public class " + CheckIdentifier(t.ClassName));
            codeBuilder.AppendLine(@"{");

            foreach (var p in t.Properties)
            {
                Append_Property(ref codeBuilder, p, namespaceName);
            };

            codeBuilder.AppendLine(@"}");
        }
        private static void Append_Property(ref StringBuilder codeBuilder, PropertyContainer p, string namespaceName)
        {
            // A reference to a generated class must be a bare identifier because the namespace is
            // prefixed next, while other types may be dotted full names. Example: PropertyType
            // "Order" with both flags set becomes "List<GeneratedCodeArtifacts<guid>.Order>",
            // which resolves through the System.Collections.Generic import.
            string type = p.IsReferenceToNewClass ? CheckIdentifier(p.PropertyType) : CheckTypeName(p.PropertyType);

            if (p.IsReferenceToNewClass)
            {
                type = namespaceName + "." + type;
            };

            if (p.IsCollection)
            {
                type = "List<" + type + ">";
            };

            codeBuilder.AppendLine(@"public " +type + " " + CheckIdentifier(p.PropertyName) + " { get; set; }");
        }
    }
}

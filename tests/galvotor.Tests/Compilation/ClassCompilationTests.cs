/*
 * Builds a class definition with RowDefinition, turns it into C# source with
 * ClassBuilder.BuildClassString, and compiles that source with CompilationClass.Compile. The
 * compiled type is then looked up by its full name. Each test uses a namespace with a new Guid, so
 * every compiled type name in the process is distinct. The last test covers the two failure
 * outcomes: source that does not compile throws, and blank source returns null.
 */
using System;
using System.Linq;
using galvotor.Library.Compilation;
using galvotor.Library.Compilation.Objects;
using galvotor.Library.Orm.Interfaces;
using Xunit;

namespace galvotor.Tests.Compilation
{
    /// <summary>
    /// Compilation: a class definition as SingleRowTypeDefinitionFactory makes it, turned into source
    /// by ClassBuilder and compiled by CompilationClass (Roslyn).
    /// </summary>
    public class ClassCompilationTests
    {
        /// <summary>
        /// The type to inherit from is optional. When it is null, the generated class has no base
        /// class given.
        /// </summary>
        static CompileNameSpaceDefinition RowDefinition(string nameSpace, Type inheritsFrom = null)
        {
            var classDefinition = new CompileClassDefinition { ClassName = "TabularDataClass", InheritsFromType = inheritsFrom };
            // Given out of order: the properties are written by Ordinal.
            classDefinition.CompilePropertyDefinitions.Add(new CompilePropertyDefinition { PropertyName = "Amount", PropertyType = typeof(decimal?), Ordinal = 1 });
            classDefinition.CompilePropertyDefinitions.Add(new CompilePropertyDefinition { PropertyName = "Name", PropertyType = typeof(string), Ordinal = 0 });
            // Count is given as a type-name string rather than a Type. The first test expects it
            // to compile to long.
            classDefinition.CompilePropertyDefinitions.Add(new CompilePropertyDefinition { PropertyName = "Count", PropertyTypeFullName = "System.Int64", Ordinal = 2 });
            var nameSpaceDefinition = new CompileNameSpaceDefinition { NameSpaceName = nameSpace };
            nameSpaceDefinition.CompileClassDefinitions.Add(classDefinition);
            return nameSpaceDefinition;
        }

        [Fact]
        public void ABuiltClassCompilesToATypeWithItsProperties()
        {
            // The "N" format gives 32 hex digits without hyphens, which is valid inside an
            // identifier.
            string nameSpace = "CreatedByTest_" + Guid.NewGuid().ToString("N");

            // With ?. a null compile result becomes a null type, so Assert.NotNull reports it
            // instead of a NullReferenceException.
            Type type = CompilationClass.Compile(ClassBuilder.BuildClassString(RowDefinition(nameSpace)))?.GetType(nameSpace + ".TabularDataClass");

            Assert.NotNull(type);
            // The expected order Name, Amount, Count follows Ordinal 0, 1, 2, not the order in
            // which the properties were added.
            Assert.Equal(new[] { "Name", "Amount", "Count" }, type.GetProperties().Select(p => p.Name).ToArray());
            Assert.Equal(typeof(decimal?), type.GetProperty("Amount").PropertyType);
            Assert.Equal(typeof(long), type.GetProperty("Count").PropertyType);
            object row = Activator.CreateInstance(type);
            // The boxed decimal is assigned to the decimal? property and read back unchanged.
            type.GetProperty("Amount").SetValue(row, 12.5m);
            Assert.Equal(12.5m, type.GetProperty("Amount").GetValue(row));
        }

        [Fact]
        public void AClassMayDeriveFromTheOrmBaseClass()
        {
            string nameSpace = "CreatedByTest_" + Guid.NewGuid().ToString("N");

            Type type = CompilationClass.Compile(ClassBuilder.BuildClassString(RowDefinition(nameSpace, typeof(OfflineGuidPrimaryKey))))
                .GetType(nameSpace + ".TabularDataClass");

            var row = (OfflineGuidPrimaryKey)Activator.CreateInstance(type);
            // A non-empty Id straight after construction shows the generated class runs the base
            // constructor.
            Assert.False(string.IsNullOrEmpty(row.Id));
        }

        [Fact]
        public void BadSourceThrowsWithTheCompilerMessageAndBlankSourceGivesNull()
        {
            // Assert.Throws needs exactly System.Exception, so a subclass would fail the test.
            var error = Assert.Throws<Exception>(() => CompilationClass.Compile("public class Broken { public UnknownType Value { get; set; } }"));

            Assert.StartsWith("Unsuccessful compile:", error.Message);
            Assert.Contains("UnknownType", error.Message);
            // Source that is only whitespace returns null instead of throwing.
            Assert.Null(CompilationClass.Compile("  "));
        }
    }
}

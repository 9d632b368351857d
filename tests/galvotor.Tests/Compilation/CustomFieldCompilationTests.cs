/*
 * Tests describe two ORM types, an invoice and its lines joined by a two-column relation, as one
 * flat list of compile classes. Generator.CompileClasses compiles them into a DLL under a fresh
 * temp folder, and the tests check both the generated CLR types and what
 * OrmTypeInfoContainer.ForceRegisterOrmType derives from them. InvoiceWithLines builds the list
 * that each test starts from. Each test then varies it by adding an extending class, replacing a
 * field with an inherited one, or marking the definitions as already loaded. Each compile writes
 * to a new file path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using galvotor.Library.Assemblies;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.CustomFields.TypeGenerator;
using galvotor.Library.Orm.TypeInfo;
using Xunit;

namespace galvotor.Tests.Compilation
{
    /// <summary>A base type whose relation field is virtual and carries an attribute with a named argument.</summary>
    public class InvoiceLineBase
    {
        /// <summary>
        /// The generated line class redeclares this property and must copy the attribute, named
        /// argument included; the inheriting test reads MinimumLength 1 back from it.
        /// </summary>
        [StringLength(20, MinimumLength = 1)]
        public virtual string InvoiceCode { get; set; }
    }

    /// <summary>An interface that a generated extension class implements.</summary>
    public interface IInvoiceExtra
    {
    }

    /// <summary>
    /// ORM: custom-field ORM types described as compile classes (as CustomFieldCompiler and
    /// the self-contained database's CompilationHelper build them), compiled by Generator.CompileClasses (CodeDom) and
    /// registered with the ORM container.
    /// </summary>
    public class CustomFieldCompilationTests
    {
        /// <summary>
        /// Each generated type's full name is this namespace plus its ORM type name, which is how
        /// the tests find the types in the compiled assembly.
        /// </summary>
        const string NameSpace = "galvotor.Tests.Generated";

        static OrmTypeClass TypeClass(string name)
        {
            return new OrmTypeClass
            {
                OrmTypeName = name,
                OrmTypeDefinition = NameSpace + "." + name,
                TableName = name,
                IsPersistent = true,
                DisplayName = name + " display name"
            };
        }

        /// <summary>
        /// A field names its owner by the owner's definition string, not by reference. A non-null
        /// primaryKeyColumnOrder puts the field into the key at that position.
        /// </summary>
        static OrmFieldClass FieldClass(OrmTypeClass owner, string name, Type type, int? primaryKeyColumnOrder = null)
        {
            return new OrmFieldClass
            {
                OrmTypeDefinition = owner.OrmTypeDefinition,
                FieldName = name,
                FieldType = type,
                PrimaryKeyColumnOrder = primaryKeyColumnOrder,
                DisplayName = name + " display name"
            };
        }

        static List<ICompileClass> InvoiceWithLines()
        {
            OrmTypeClass invoice = TypeClass("CustomInvoice");
            OrmTypeClass line = TypeClass("CustomInvoiceLine");
            // The field pairs match by position, InvoiceCode to Code and InvoiceYear to Year, and
            // the registration test reads this composite foreign key back in the same order.
            var relation = new OrmRelationClass
            {
                ChildOrmTypeDefinition = line.OrmTypeDefinition,
                ParentOrmTypeDefinition = invoice.OrmTypeDefinition,
                NavigationProperty = "Invoice",
                CollectionProperty = "Lines",
                RelationFields = new List<OrmRelationFieldClass>
                {
                    new OrmRelationFieldClass { ChildFieldName = "InvoiceCode", ParentFieldName = "Code" },
                    new OrmRelationFieldClass { ChildFieldName = "InvoiceYear", ParentFieldName = "Year" }
                }
            };
            return new List<ICompileClass>
            {
                // The line comes first: its navigation property refers to the invoice of the same unit.
                line,
                FieldClass(line, "Code", typeof(string), 0),
                FieldClass(line, "InvoiceCode", typeof(string)),
                FieldClass(line, "InvoiceYear", typeof(int)),
                FieldClass(line, "Quantity", typeof(decimal?)),
                invoice,
                FieldClass(invoice, "Code", typeof(string), 0),
                FieldClass(invoice, "Year", typeof(int), 1),
                FieldClass(invoice, "InvoiceDate", typeof(DateTime)),
                relation
            };
        }

        static string OutputFile()
        {
            // A random folder per call keeps files from different tests and runs apart.
            string folder = Path.Combine(Path.GetTempPath(), "ormgen_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "Orm_Generated_Test.dll");
        }

        [Fact]
        public void CustomTypesCompileToAnAssemblyAndRegisterAsOrmTypes()
        {
            var container = new OrmTypeInfoContainer();
            string file = OutputFile();
            List<ICompileClass> compileClasses = InvoiceWithLines();
            // A class extending the invoice, whose key has two columns, that also implements an interface.
            OrmTypeClass extra = TypeClass("CustomInvoiceExtra");
            // Extending the invoice gives this class a CustomInvoice navigation property, plus key
            // fields named after the extended type and its key fields, CustomInvoiceCode and
            // CustomInvoiceYear, as the asserts below check.
            extra.ClassToExtend = NameSpace + ".CustomInvoice";
            extra.Interfaces.Add(typeof(IInvoiceExtra));
            compileClasses.Add(extra);

            // The empty list marks no definition as already loaded, so every class is compiled;
            // the call writes the file and returns the assembly.
            Assembly assembly = Generator.CompileClasses(compileClasses, container, new List<string>(), "test-id", file);

            Assert.True(File.Exists(file));
            Type invoiceType = assembly.GetType(NameSpace + ".CustomInvoice");
            Type lineType = assembly.GetType(NameSpace + ".CustomInvoiceLine");
            Assert.NotNull(invoiceType);
            Assert.NotNull(lineType);
            Assert.Equal(typeof(decimal?), lineType.GetProperty("Quantity").PropertyType);
            Assert.Equal(invoiceType, lineType.GetProperty("Invoice").PropertyType);
            Assert.Equal(typeof(List<>).MakeGenericType(lineType), invoiceType.GetProperty("Lines").PropertyType);

            // Each compiled type is registered explicitly in the same container, so
            // GetOrmTypeInfoByOrmTypeName can find the invoice afterwards.
            OrmTypeInfo line = container.ForceRegisterOrmType(lineType, false);
            OrmTypeInfo invoice = container.ForceRegisterOrmType(invoiceType, false);

            Assert.Equal("CustomInvoiceLine", line.OrmTypeName);
            Assert.Equal("CustomInvoiceLine", line.TableName);
            Assert.True(line.IsPersistent);
            Assert.Equal(new[] { "Code" }, line.PrimaryKey.Fields.Select(f => f.FieldName).ToArray());
            // The line's only foreign key is its navigation to the invoice: child fields
            // InvoiceCode and InvoiceYear point to parent key fields Code and Year, and this is
            // the referencing side.
            ForeignKeyInfo toInvoice = line.ForeignKeys.Single();
            Assert.Equal("Invoice", toInvoice.NavigationMember.Name);
            Assert.Equal(invoiceType, toInvoice.NavigationMember.Type);
            Assert.Equal(new[] { "InvoiceCode", "InvoiceYear" }, toInvoice.Fields.Select(f => f.FieldName).ToArray());
            Assert.Equal(new[] { "Code", "Year" }, toInvoice.NavigationKeyFields.Select(f => f.FieldName).ToArray());
            Assert.True(toInvoice.IsReferenced);
            Assert.Same(invoice, container.GetOrmTypeInfoByOrmTypeName("CustomInvoice"));
            // The same relation seen from the invoice is the Lines collection, which is not the
            // referenced side.
            ForeignKeyInfo toLines = invoice.ForeignKeys.Single();
            Assert.Equal("Lines", toLines.MyField);
            Assert.True(toLines.IsCollection);
            Assert.False(toLines.IsReferenced);

            Type extraType = assembly.GetType(NameSpace + ".CustomInvoiceExtra");
            Assert.True(typeof(IInvoiceExtra).IsAssignableFrom(extraType));
            Assert.Equal(invoiceType, extraType.GetProperty("CustomInvoice").PropertyType);
            ForeignKeyInfo toExtended = container.ForceRegisterOrmType(extraType, false).ForeignKeys.Single();
            Assert.Equal(new[] { "CustomInvoiceCode", "CustomInvoiceYear" }, toExtended.Fields.Select(f => f.FieldName).ToArray());
        }

        [Fact]
        public void AnInheritedRelationFieldKeepsItsAttributeWithANamedArgument()
        {
            List<ICompileClass> compileClasses = InvoiceWithLines();
            // With InvoiceCode removed from the list, that property has to come from
            // InvoiceLineBase.
            compileClasses.RemoveAll(c => c is OrmFieldClass f && f.FieldName == "InvoiceCode");
            // First() is the line type, because InvoiceWithLines lists it before the invoice.
            compileClasses.OfType<OrmTypeClass>().First().InheritsDefinition = typeof(InvoiceLineBase).GetFullyQualifiedName();

            // A file name of its own: an assembly of the same name may already be loaded.
            string file = Path.Combine(Path.GetDirectoryName(OutputFile()), "Orm_Generated_Inherited.dll");
            Assembly assembly = Generator.CompileClasses(compileClasses, new OrmTypeInfoContainer(), new List<string>(), "test-id", file);

            // DeclaredOnly finds only a property declared on the generated class itself, so the
            // lookup gives null unless the generator redeclared InvoiceCode.
            PropertyInfo invoiceCode = assembly.GetType(NameSpace + ".CustomInvoiceLine").GetProperty("InvoiceCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            Assert.Equal(1, invoiceCode.GetCustomAttribute<StringLengthAttribute>().MinimumLength);
        }

        [Fact]
        public void AlreadyLoadedDefinitionsAreNotCompiledAgain()
        {
            List<ICompileClass> compileClasses = InvoiceWithLines();
            // Listing both type definitions as loaded leaves nothing to compile, and
            // CompileClasses then gives null instead of an assembly.
            List<string> loaded = compileClasses.OfType<OrmTypeClass>().Select(t => t.OrmTypeDefinition).ToList();

            Assert.Null(Generator.CompileClasses(compileClasses, new OrmTypeInfoContainer(), loaded, "test-id", OutputFile()));
        }
    }
}

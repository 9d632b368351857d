using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using galvotor.Library.Assemblies;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Logging;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.CustomFields.Objects.Config;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using static galvotor.Library.Orm.CustomFields.Objects.Config.OrmConstants;
using galvotor.Library.OffSiteEnvironment;
using System.Text;
using System.ComponentModel;
#pragma warning disable CS1591

namespace galvotor.Library.Orm.CustomFields.TypeGenerator
{
    /// <summary> 
    /// Class to generate Types for use with the Orm Library
    /// </summary>
    public class Generator
    {
        /// <summary>
        /// Created on first use by GetCodeDomProvider and then reused by every CompileDom call.
        /// BuildAssembly does not use it and builds its own provider on each call.
        /// </summary>
        private static CodeDomProvider cachedCodeDomProvider;

        public static string ClassExtensionName = "ClassExtension";

        #region Public Methods

        /// <summary>
        /// Generates a type based on the information from an Ormtypeinfo.
        /// Note that this only works if the type is backed by a table, not xml.
        /// </summary>
        /// <param name="ormTypeInfo"></param>
        /// <param name="codeCompileUnit"></param>
        public static void GenerateTypeForOrmTypeInfo(OrmTypeInfo ormTypeInfo, ref CodeCompileUnit codeCompileUnit)
        {
            // A null unit means the caller wants a finished type: a fresh unit is built and
            // compiled, and the resulting Type is stored on ormTypeInfo. A non-null unit only gets
            // the declaration added in place, to be compiled later with other types. The caller's
            // ref variable is never reassigned, because the helper receives the local copy.
            bool createNew = codeCompileUnit == null;
            CodeCompileUnit inputUnit = codeCompileUnit;
            inputUnit = AddTypeForOrmTypeInfo(ormTypeInfo, ref inputUnit);

            if (createNew)
            {
                // First throws if the compiled assembly holds no type whose simple name equals
                // OrmTypeName. The declaration name used by AddTypeForOrmTypeInfo and this lookup
                // must therefore stay identical.
                Type type = CompileDom(inputUnit).GetTypes().First(t => t.Name == ormTypeInfo.OrmTypeName);
                ormTypeInfo.SetActualType(type);
            }
        }


        /// <summary>
        /// Compile a code unit to an assembly
        /// </summary>
        /// <param name="codeCompileUnit"></param>
        /// <param name="id"></param>
        /// <param name="fileName"></param>
        /// <param name="memoryOnly"></param>
        /// <returns></returns>
        public static Assembly CompileDom(CodeCompileUnit codeCompileUnit, string id = null, string fileName = null, bool memoryOnly = false)
        {
            // A null unit yields null without compiling. This happens, for example, when
            // CompileClasses skipped every class.
            if (codeCompileUnit != null)
            {
                var cp = new CompilerParameters();
                cp.GenerateExecutable = false;
                cp.GenerateInMemory = memoryOnly;
                cp.IncludeDebugInformation = false;
                // The output name is chosen in this order. First, an explicit fileName. Otherwise,
                // with an id, 'Orm_Generated_' plus the id without dashes plus '.dll', so id
                // 'a1-b2' gives 'Orm_Generated_a1b2.dll'. Otherwise, when the first namespace name
                // contains 'orm.generated' in any letter case, that name from character index 22
                // on. Any other case leaves OutputAssembly unset.
                if (string.IsNullOrEmpty(fileName))
                {
                    if (id == null)
                    {
                        if (codeCompileUnit.Namespaces[0].Name.ToString().ToLower().Contains("orm.generated"))
                        {
                            cp.OutputAssembly = codeCompileUnit.Namespaces[0].Name.Substring(22);
                        }
                    }
                    else
                    {
                        cp.OutputAssembly = "Orm_Generated_" + id.Replace("-", string.Empty) + ".dll";
                    }


                }
                else
                {
                    cp.OutputAssembly = fileName;
                }

                // Reuses the cached provider instead of creating one per compile.
                CodeDomProvider cd = GetCodeDomProvider();

                // In debug or verbose mode the C# source is written out before compiling, to a
                // file named after the output assembly without its extension plus 'Generated.cs'.
                // The path is relative, so the file lands in the process's current directory. With
                // no OutputAssembly the file name becomes plain 'Generated.cs'.
                if (GalvotorSettings.IsDebug || GalvotorSettings.IsVerboseLogging)
                {
                    using (
                        StreamWriter codeOutput =
                            File.CreateText(Path.GetFileNameWithoutExtension(cp.OutputAssembly) + "Generated.cs"))
                    {
                        var cgo = new CodeGeneratorOptions();
                        // C bracing puts each opening brace on its own line in the dumped source
                        // file; the compiled assembly does not depend on it.
                        cgo.BracingStyle = "C";
                        cd.GenerateCodeFromCompileUnit(codeCompileUnit, codeOutput, cgo);
                    }
                }

                // The unit is compiled directly from the CodeDom tree; the dumped source above is
                // only a copy for reading.
                CompilerResults cr = cd.CompileAssemblyFromDom(cp, codeCompileUnit);

                // Unlike BuildAssembly, this method does not throw on errors. It logs a header
                // naming the output assembly and then one entry per error, and callers get back
                // whatever CompiledAssembly holds.
                if (cr.Errors.HasErrors)
                {
                    Logger.Instance.Error("Error occurred when trying to compile: " + cp.OutputAssembly);
                    foreach (CompilerError er in cr.Errors)
                    {
                        Logger.Instance.Error(er.ToString());
                    }
                }

                return cr.CompiledAssembly;
            }

            return null;
        }

        /// <summary>
        /// Compiles source code to an assembly
        /// </summary>
        /// <param name="code"></param>
        /// <param name="_errors"></param>
        /// <param name="_compilerErrorCollection"></param>
        /// <param name="fileName"></param>
        /// <param name="referencedAssemblies"></param>
        /// <returns></returns>
        public static Assembly BuildAssembly(string code, out string _errors, out CompilerErrorCollection _compilerErrorCollection, string fileName = null, List<string> referencedAssemblies = null)
        {
            // A new provider is built on each call and pinned to compiler version v4.0 through the
            // provider options dictionary, independent of the cached provider used by CompileDom.
            var provider =
                new Microsoft.CSharp.CSharpCodeProvider(new Dictionary<string, string> { { "CompilerVersion", "v4.0" } });

            var cp = new System.CodeDom.Compiler.CompilerParameters();
            cp.GenerateExecutable = false;
            // Without a fileName the assembly is generated in memory; with one, it is written to
            // that path.
            if (string.IsNullOrEmpty(fileName))
            {
                cp.GenerateInMemory = true;
            }
            else
            {
                cp.GenerateInMemory = false;
                cp.OutputAssembly = fileName;
            }

            if (referencedAssemblies != null)
            {
                foreach (var referencedAssembly in referencedAssemblies)
                {
                    var ref_ = referencedAssembly;
                    // In debug runs, every reference is rewritten to sit under the base folder's
                    // bin/Debug, except names containing 'galvotor.Library' (case-sensitive) or
                    // 'nunit.framework.dll' (any case). For example, 'Foo.dll' with search path S
                    // becomes 'S/bin/Debug/Foo.dll'. The base folder is the AppDomain's relative
                    // search path when set, otherwise the folder of the executing assembly.
                    if (GalvotorSettings.IsDebug)
                    {
                        if (!ref_.Contains("galvotor.Library") && !referencedAssembly.ToUpper().Contains("nunit.framework.dll".ToUpper()))
                        {
                            string searchPath = string.Empty;
                            if (AppDomain.CurrentDomain.RelativeSearchPath != null)
                            {
                                searchPath = AppDomain.CurrentDomain.RelativeSearchPath;
                            }
                            else
                            {
                                searchPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                            }

                            ref_ = string.Format(@"{0}/bin/Debug/{1}", searchPath, ref_);
                        }
                    }
                    // Outside debug runs, each reference string is passed to the compiler
                    // unchanged.
                    cp.ReferencedAssemblies.Add(ref_);
                }
            }

            // Set before compiling so that the collection is null whenever compilation succeeds.
            _compilerErrorCollection = null;
            var cr = provider.CompileAssemblyFromSource(cp, code);

            if (cr.Errors.HasErrors)
            {
                _compilerErrorCollection = cr.Errors;
                // Builds one message: a fixed prefix, one carriage-return-separated entry per
                // compiler error, then the full source under a 'Code:' heading. The same text is
                // stored in _errors and used as the exception message, so callers see compile
                // failures as a thrown Exception.
                var errorBuilder = new StringBuilder("Error compiling expression: ");
                foreach (CompilerError ce in cr.Errors)
                {
                    errorBuilder.AppendFormat("\rLine number {0}, Error Number: {1}, '{2};",
                        ce.Line, ce.Column, ce.ErrorText);
                }

                errorBuilder.AppendFormat("\r\rCode:\r{0}", code);
                _errors = errorBuilder.ToString();
                throw new Exception(errorBuilder.ToString());
            }
            // On success _errors is empty and the collection stays null.
            _errors = string.Empty;
            return cr.CompiledAssembly;
        }

        #endregion


        #region Add Referenced Assemblies
        /// <summary>
        /// Adds refences to an assembly
        /// </summary>
        /// <param name="codeCompileUnit"></param>
        /// <param name="ancester"></param>
        private static void AddReferencedAssemblies(Type ancester, ref CodeCompileUnit codeCompileUnit)
        {
            // Each location is added only if not already present. This also drops the repeated
            // own-assembly entry that GetReferencedAssemblyLocations produces.
            foreach (string refllocation in GetReferencedAssemblyLocations(ancester))
            {
                if (!codeCompileUnit.ReferencedAssemblies.Contains(refllocation))
                {
                    codeCompileUnit.ReferencedAssemblies.Add(refllocation);
                }
            }
        }

        /// <summary>
        /// Adds references to all assemblies referenced by a type
        /// </summary>
        /// <param name="codeCompileUnit"></param>
        /// <param name="typeWithExtendingType"></param>
        private static void AddHierarchyReferencedAssemblies(Type typeWithExtendingType, ref CodeCompileUnit codeCompileUnit)
        {
            // Uses the same Contains filtering as AddReferencedAssemblies. The type's own assembly
            // is still included, because GetHierarchyAssemblyLocations lists it first.
            foreach (string assembly in GetHierarchyAssemblyLocations(typeWithExtendingType))
            {
                if (!codeCompileUnit.ReferencedAssemblies.Contains(assembly))
                {
                    codeCompileUnit.ReferencedAssemblies.Add(assembly);
                }
            }
        }

        /// <summary>
        /// Returns the locations of the assemblies a type depends on, including its own assembly
        /// </summary>
        /// <param name="ancester"></param>
        /// <returns></returns>
        private static string[] GetReferencedAssemblyLocations(Type ancester)
        {
            // The hierarchy list already starts with this type's assembly, so the added entry
            // repeats it; the Add helpers filter the repeat out.
            var retVal = GetHierarchyAssemblyLocations(ancester).ToList();
            retVal.Add(Assembly.GetAssembly(ancester).Location);
            return retVal.ToArray();
        }

        /// <summary>
        /// Retrieves all dependencies based on a type, either used in the Type or an ancenstor.
        /// </summary>
        /// <param name="ancester"></param>
        /// <returns></returns>
        private static string[] GetHierarchyAssemblyLocations(Type ancester)
        {
            // The result lists, in order: the type's own assembly, the assembly running this
            // generator, and then each direct reference of the type's assembly that is currently
            // loaded in the AppDomain, matched by simple name. A reference that has not been
            // loaded yet is left out, and references of references are not followed.
            var retVal = new List<string>();
            retVal.Add(ancester.Assembly.Location);
            retVal.Add(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var ancestorAssembly = Assembly.GetAssembly(ancester);
            var referencedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach (var referencedAssemblyName in ancestorAssembly.GetReferencedAssemblies())
            {

                // When several loaded assemblies share a simple name, the first in GetAssemblies
                // order is taken, whatever its version.
                var assembly =
                    referencedAssemblies.Where(a => a.GetName().Name == referencedAssemblyName.Name).FirstOrDefault();

                if (assembly != null)
                {
                    retVal.Add(assembly.Location);
                }
            }

            return retVal.ToArray();
        }

        #endregion


        #region Classes for No CustomFields (XML Backed Types)

        /// <summary>
        /// Creates a container for new Types to be added to later
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static CodeCompileUnit GetCodeCompileUnit(string id)
        {
            // A null or empty id gives a unit with no namespace, and callers such as CompileClass
            // add their own. Otherwise the namespace is 'galvotor.Library.Orm.Custom.Generated_'
            // followed by the id with its dashes removed.
            var retVal = new CodeCompileUnit();

            if (!string.IsNullOrEmpty(id))
            {
                var newNameSpace =
                    new CodeNamespace(string.Format("galvotor.Library.Orm.Custom.Generated_{0}",
                        id.Replace("-", string.Empty)));

                AddImports(ref newNameSpace);
                // The namespace gets its System import before it joins the unit, so every type
                // later added to it can use System names unqualified.
                retVal.Namespaces.Add(newNameSpace);
            }

            return retVal;
        }

        /// <summary>
        /// Add imports to the namepsace to be used
        /// </summary>
        /// <param name="namespace"></param>
        private static void AddImports(ref CodeNamespace @namespace)
        {
            // global:: keeps System from resolving to a nested namespace of that name inside the
            // generated one.
            @namespace.Imports.Add(new CodeNamespaceImport("global::System"));
        }

        /// <summary>
        /// Adds a type to an unexisting type with a list of properties
        /// </summary>
        /// <param name="ormTypeInfo"></param>
        /// <param name="codeCompileUnit"></param>
        /// <returns></returns>
        private static CodeCompileUnit AddTypeForOrmTypeInfo(OrmTypeInfo ormTypeInfo, ref CodeCompileUnit codeCompileUnit)
        {
            // Both branches follow the same shape: create a unit when none is given, take its
            // first namespace, declare a type named OrmTypeName, and add properties. With an
            // OriginalType the new type derives from it and skips fields the original already
            // exposes as properties. Without one, the type is a standalone class with a property
            // per field.
            var retVal = codeCompileUnit;

            if (ormTypeInfo.OriginalType != null)
            {
                if (retVal == null)
                {
                    // A fresh unit's namespace embeds a new GUID, so types generated by separate
                    // calls land in distinct namespaces.
                    retVal =
                        GetCodeCompileUnit(string.Format("galvotor.Library.Orm.Custom.Generated_{0}",
                            Guid.NewGuid())
                            .Replace("-", string.Empty));
                }

                // Precondition: a caller-supplied unit must already hold at least one namespace,
                // because the type is placed in the first one.
                var codeNamespace = retVal.Namespaces[0];

                var ogType = ormTypeInfo.OriginalType;

                CodeTypeDeclaration typeDeclaration = new CodeTypeDeclaration(ormTypeInfo.OrmTypeName);

                // Add base class, if it exists
                if (ogType != null)
                {
                    // References the base type's assembly and its loaded dependencies, imports its
                    // namespace, and names it as the base class, so the compiled type inherits its
                    // members.
                    AddHierarchyReferencedAssemblies(ogType, ref retVal);
                    codeNamespace.Imports.Add(new CodeNamespaceImport(ogType.Namespace));
                    typeDeclaration.BaseTypes.Add(ogType);
                }

                // The type joins the namespace before its properties are added. CodeDom objects
                // are mutable, so the properties added afterwards still appear in the output.
                codeNamespace.Types.Add(typeDeclaration);

                foreach (OrmField ormField in ormTypeInfo.OrmFields)
                {
                    // Only add new properties
                    if (!ogType.GetProperties().Any(t => t.Name == ormField.FieldName))
                    {
                        // Each new field becomes a read/write property backed by a private field,
                        // typed by the runtime type's FullName. For example, a string field
                        // 'Notes' on a base without Notes gives '_Notes' and a Notes property of
                        // System.String.
                        AddProperty(typeDeclaration, ormField.FieldName, ormField.Type.FullName, false, false);
                    }
                }
            }
            else
            {
                var name = ormTypeInfo.OrmTypeName;
                if (retVal == null)
                {
                    retVal =
                        GetCodeCompileUnit(string.Format("galvotor.Library.Orm.Custom.Generated_{0}",
                            Guid.NewGuid())
                            .Replace("-", string.Empty));
                }

                var codeNamespace = retVal.Namespaces[0];

                CodeTypeDeclaration typeDeclaration = new CodeTypeDeclaration(name);
                codeNamespace.Types.Add(typeDeclaration);

                foreach (OrmField ormField in ormTypeInfo.OrmFields)
                {
                    // There is no base type in this branch, so every field becomes a property,
                    // including duplicates if the field list repeats a name.
                    AddProperty(typeDeclaration, ormField.FieldName, ormField.Type.FullName, false, false);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Obtains a code provider to use for code generation
        /// Cache in a static field for no issues with unloading assemblies
        /// </summary>
        /// <returns></returns>
        private static CodeDomProvider GetCodeDomProvider()
        {
            if (cachedCodeDomProvider == null)
            {
                cachedCodeDomProvider = new CSharpCodeProvider();
            }

            return cachedCodeDomProvider;
        }

        /// <summary>
        /// Adds a property to a code type
        /// </summary>
        /// <param name="codeTypeDeclaration"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyType"></param>
        /// <param name="isOverride"></param>
        /// <param name="autoInitializeValue"></param>
        /// <returns></returns>
        private static CodeTypeMember AddProperty(CodeTypeDeclaration codeTypeDeclaration, string propertyName,
            string propertyType, bool isOverride, bool autoInitializeValue)
        {
            // Returns the member so callers can attach attributes to it. Because Attributes lacks
            // Final, the C# generator emits the property as virtual, which lets later generated or
            // derived types override it.
            var codeMember = new CodeMemberProperty();
            codeMember.Name = propertyName;
            codeMember.Type = new CodeTypeReference(propertyType);
            codeMember.Attributes = MemberAttributes.Public;

            if (isOverride)
            {
                // Public plus Override emits 'public override'. The getter returns base.Name and
                // the setter assigns base.Name = value, so the value is still stored by the base
                // class while this declaration can carry its own attributes.
                codeMember.Attributes = codeMember.Attributes | MemberAttributes.Override;

                CodePropertyReferenceExpression codePropertyReferenceExpression1 =
                    new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), propertyName);
                codeMember.GetStatements.Add(new CodeMethodReturnStatement(codePropertyReferenceExpression1));
                codeMember.SetStatements.Add(new CodeAssignStatement(codePropertyReferenceExpression1,
                    new CodePropertySetValueReferenceExpression()));
            }
            else
            {
                // A CodeMemberField keeps its default private attributes, so only the property
                // exposes the value. The field name is '_' plus the property name, so 'Code' gets
                // '_Code'.
                CodeMemberField codeMemberField =
                    new CodeMemberField(propertyType, "_" + propertyName);

                if (autoInitializeValue)
                {
                    // The initializer is System.Guid.NewGuid().ToString(), so every new instance
                    // starts with its own freshly generated string value.
                    codeMemberField.InitExpression = new CodeMethodInvokeExpression(
                    new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Guid)), "NewGuid",
                    new CodeExpression[] { }), "ToString", new CodeExpression[] { });
                }

                codeTypeDeclaration.Members.Add(codeMemberField);

                CodeFieldReferenceExpression codeFieldReferenceExpression1 =
                    new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), codeMemberField.Name);
                codeMember.GetStatements.Add(new CodeMethodReturnStatement(codeFieldReferenceExpression1));
                codeMember.SetStatements.Add(new CodeAssignStatement(codeFieldReferenceExpression1,
                    new CodePropertySetValueReferenceExpression()));
            }

            // Added after the backing field, so the generated source lists the field and then the
            // property.
            codeTypeDeclaration.Members.Add(codeMember);

            return codeMember;
        }


        #endregion

        #region Compile Classes

        /// <summary>
        /// Compile a single class code to an assembly
        /// </summary>
        /// <param name="sourceOrmType"></param>
        /// <param name="listOfCompilationInstructions"></param>
        /// <param name="id"></param>
        /// <param name="codeCompileUnit"></param>
        /// <param name="ormTypeInfoContainer"></param>
        /// <param name="referenceTypesToAdd"></param>
        /// <returns></returns>
        public static CodeCompileUnit CompileClass(OrmTypeClass sourceOrmType, List<ICompileClass> listOfCompilationInstructions, string id, CodeCompileUnit codeCompileUnit,
            OrmTypeInfoContainer ormTypeInfoContainer, List<Type> referenceTypesToAdd = null)
        {
            CodeCompileUnit retVal = codeCompileUnit;
            if (codeCompileUnit == null)
            {
                // A null unit is started without a namespace; the matching namespace is found or
                // added below.
                retVal = GetCodeCompileUnit(null);
            }
            CodeNamespace codeNamespace = null;
            // Namespaces are matched by exact name. Several classes from the same namespace,
            // compiled through one shared unit, therefore land in one CodeNamespace instead of
            // duplicate ones.
            string namespaceNameFromFullyQualifiedName = AssemblyFunctions.GetNameSpaceFromFullyQualifiedName(sourceOrmType.OrmTypeDefinition);

            foreach (CodeNamespace @namespace in
                     retVal.Namespaces)
            {
                if (@namespace.Name == namespaceNameFromFullyQualifiedName)
                {
                    codeNamespace = @namespace;
                    break;
                }
            }

            if (codeNamespace == null)
            {
                codeNamespace = new CodeNamespace(namespaceNameFromFullyQualifiedName);

                AddImports(ref codeNamespace);
                retVal.Namespaces.Add(codeNamespace);
            }

            // The unit is passed by ref because the relation step inside returns the unit and the
            // result is assigned back.
            GenerateTypeDeclaration(ref retVal, ref codeNamespace, sourceOrmType, listOfCompilationInstructions, ormTypeInfoContainer, referenceTypesToAdd);

            return retVal;
        }

        /// <summary>
        /// Generate a type definition for a class
        /// </summary>
        /// <param name="codeCompileUnit"></param>
        /// <param name="targetCodeNamespace"></param>
        /// <param name="sourceOrmType"></param>
        /// <param name="listOfCompilationInstructions"></param>
        /// <param name="ormTypeInfoContainer"></param>
        /// <param name="referenceTypesToAdd"></param>
        private static void GenerateTypeDeclaration(ref CodeCompileUnit codeCompileUnit, ref CodeNamespace targetCodeNamespace, OrmTypeClass sourceOrmType, List<ICompileClass> listOfCompilationInstructions,
             OrmTypeInfoContainer ormTypeInfoContainer, List<Type> referenceTypesToAdd = null)
        {
            // The declared name is the simple type name that AssemblyFunctions takes from
            // OrmTypeDefinition. CompileClass chose the namespace from the same string.
            CodeTypeDeclaration targetCodeTypeDeclaration = new CodeTypeDeclaration(AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceOrmType.OrmTypeDefinition));

            // A resolvable inherited type is referenced, imported and added as a real Type. An
            // unresolvable one is still added by its full name string, so that name must be found
            // during compilation, for example among other types in the same unit.
            if (!string.IsNullOrEmpty(sourceOrmType.InheritsDefinition))
            {
                Type definedInheritedType =
                    AssemblyFunctions.GetTypeFromFullyQualifiedName(sourceOrmType.InheritsDefinition);
                if (definedInheritedType != null)
                {
                    AddHierarchyReferencedAssemblies(definedInheritedType, ref codeCompileUnit);
                    targetCodeNamespace.Imports.Add(new CodeNamespaceImport(definedInheritedType.Namespace));
                    targetCodeTypeDeclaration.BaseTypes.Add(definedInheritedType);
                }
                else
                {
                    targetCodeTypeDeclaration.BaseTypes.Add(AssemblyFunctions.GetFullTypeNameFromFullyQualifiedName(sourceOrmType.InheritsDefinition));
                }
            }

            // Interfaces follow the base class in BaseTypes. When no base class was given,
            // AddExtensionFields later inserts its key base class at index 0, ahead of these.
            foreach (Type interfaceType in sourceOrmType.Interfaces)
            {
                AddHierarchyReferencedAssemblies(interfaceType, ref codeCompileUnit);
                targetCodeNamespace.Imports.Add(new CodeNamespaceImport(interfaceType.Namespace));
                targetCodeTypeDeclaration.BaseTypes.Add(interfaceType);
            }

            // Every declared constructor is public and forwards each parameter to the base
            // constructor in the same order, so the base needs a constructor with that exact
            // signature. For example, parameters (string name, int size) emit 'public T(string
            // name, int size) : base(name, size)'.
            foreach (OrmTypeConstructorClass ctor in sourceOrmType.Constructors)
            {
                var targetCtor = new CodeConstructor();
                targetCtor.Attributes = MemberAttributes.Public;
                foreach (OrmTypeConstructorParameterClass param in ctor.Parameters)
                {
                    targetCtor.Parameters.Add(new CodeParameterDeclarationExpression(param.Type, param.Name));
                    targetCtor.BaseConstructorArgs.Add(new CodeVariableReferenceExpression(param.Name));

                    // Parameter types are collected into referenceTypesToAdd when a list is given.
                    // CompileClasses passes one list to every class, so the list grows across the
                    // whole run.
                    if (referenceTypesToAdd != null && !referenceTypesToAdd.Contains(param.Type))
                    {
                        referenceTypesToAdd.Add(param.Type);
                    }
                }

                targetCodeTypeDeclaration.Members.Add(targetCtor);
            }

            foreach (OrmCustomAttributeClass customAttribute in sourceOrmType.Attributes)
            {
                List<CodeAttributeArgument> codeArguements = new List<CodeAttributeArgument>();

                foreach (OrmCustomAttributeParameterClass parameter in
                         customAttribute.Parameters)
                {
                    // An enum argument is emitted as a field reference on its enum type, so type
                    // Color with value Red becomes Color.Red. Other values become literals. An
                    // argument with a null or empty Name is positional; otherwise it sets the
                    // named member.
                    if (parameter.IsEnum)
                    {
                        codeArguements.Add(new CodeAttributeArgument()
                        {
                            Name = parameter.Name,
                            Value = new CodeFieldReferenceExpression(
                            new CodeTypeReferenceExpression(parameter.Type),
                            parameter.Value.ToString())
                        });
                    }
                    else
                    {
                        codeArguements.Add(new CodeAttributeArgument()
                        {
                            Name = parameter.Name,
                            Value = new CodePrimitiveExpression(parameter.Value)
                        });
                    }
                }

                CodeAttributeDeclaration targetCodeAttributeDeclaration =
                    new CodeAttributeDeclaration(new CodeTypeReference(customAttribute.Type),
                        codeArguements.ToArray());
                targetCodeTypeDeclaration.CustomAttributes.Add(targetCodeAttributeDeclaration);
                // References the attribute's own assembly and its loaded dependencies, so the
                // generated code compiles against it.
                AddReferencedAssemblies(customAttribute.Type, ref codeCompileUnit);
            }

            // The whole accumulated list is processed, so types collected for earlier classes are
            // referenced again; Contains filters out the repeats.
            if (referenceTypesToAdd != null)
            {
                foreach (Type refType2 in referenceTypesToAdd)
                {
                    AddHierarchyReferencedAssemblies(refType2, ref codeCompileUnit);

                    // Also finds the loaded assembly with the same simple name as refType2's
                    // assembly and adds its location. If several share the name, the first in load
                    // order is used.
                    var ass = Assembly.GetAssembly(refType2);
                    var allAss = AppDomain.CurrentDomain.GetAssemblies();
                    var loc = ass.GetName().Name;
                    var refAssembly = allAss.Where(a => a.GetName().Name == loc).FirstOrDefault();

                    if (refAssembly != null)
                    {
                        if (!codeCompileUnit.ReferencedAssemblies.Contains(refAssembly.Location))
                        {
                            codeCompileUnit.ReferencedAssemblies.Add(refAssembly.Location);
                        }
                    }
                }
            }

            // Class-level mapping attributes are added only when OrmTypeName is not blank. With a
            // TableName, the class gets EntityAttribute and the Data Annotations TableAttribute;
            // without one, it gets OrmTypeInfoAttribute.
            if (!string.IsNullOrWhiteSpace(sourceOrmType.OrmTypeName))
            {
                if (!string.IsNullOrEmpty(sourceOrmType.TableName))
                {
                    // EntityAttribute takes the table name positionally, then OrmTypeName and
                    // IsPersistent as named arguments. For example, table 'Orders', name 'Order'
                    // and persistent true give EntityAttribute("Orders", OrmTypeName = "Order",
                    // IsPersistent = true).
                    CodeTypeReference codeTypeReference =
                        new CodeTypeReference(typeof(EntityAttribute));

                    CodeAttributeDeclaration codeAttributeDeclaration =
                        new CodeAttributeDeclaration(codeTypeReference,
                    new CodeAttributeArgument[]
                    {
                        new CodeAttributeArgument {
                                                Name = null,
                                                Value = new CodePrimitiveExpression(sourceOrmType.TableName)
                        },
                        new CodeAttributeArgument
                        {
                            Name =ReflectionHelper.GetPropertyNameFromExpression<EntityAttribute>((x) => x.OrmTypeName),
                            Value =
                          new CodePrimitiveExpression(sourceOrmType.OrmTypeName)
                        },
                        new CodeAttributeArgument
                        {
                            Name = ReflectionHelper.GetPropertyNameFromExpression<EntityAttribute>((x) => x.IsPersistent),
                            Value = new CodePrimitiveExpression(sourceOrmType.IsPersistent)
                        }
                    });
                    targetCodeTypeDeclaration.CustomAttributes.Add(codeAttributeDeclaration);

                    AddReferencedAssemblies(typeof(EntityAttribute), ref codeCompileUnit);


                    // The Data Annotations TableAttribute carries the same table name, for code
                    // that reads the Schema annotations instead of EntityAttribute.
                    codeTypeReference = new CodeTypeReference(typeof(System.ComponentModel.DataAnnotations.Schema.TableAttribute));

                    codeAttributeDeclaration = new CodeAttributeDeclaration(codeTypeReference,
                    new CodeAttributeArgument[]
                    {
                        new CodeAttributeArgument {
                                                Name = null,
                                                Value = new CodePrimitiveExpression(sourceOrmType.TableName)
                        }
                    });
                    targetCodeTypeDeclaration.CustomAttributes.Add(codeAttributeDeclaration);

                    AddReferencedAssemblies(typeof(System.ComponentModel.DataAnnotations.Schema.TableAttribute), ref codeCompileUnit);
                }
                else
                {
                    // Types without a table get only OrmTypeInfoAttribute, carrying OrmTypeName as
                    // a named argument.
                    CodeTypeReference codeTypeReference =
                        new CodeTypeReference(typeof(OrmTypeInfoAttribute));

                    CodeAttributeDeclaration codeAttributeDeclaration =
                        new CodeAttributeDeclaration(codeTypeReference,
                    new CodeAttributeArgument[]
                    {
                        new CodeAttributeArgument
                        {
                            Name =
                              ReflectionHelper.GetPropertyNameFromExpression<OrmTypeInfoAttribute>((x) =>x.OrmTypeName),
                            Value =
                          new CodePrimitiveExpression(sourceOrmType.OrmTypeName)
                        }
                    });
                    targetCodeTypeDeclaration.CustomAttributes.Add(codeAttributeDeclaration);

                    AddReferencedAssemblies(typeof(OrmTypeInfoAttribute), ref codeCompileUnit);
                }


                // Description and display name are emitted only inside the OrmTypeName block, so a
                // type with a blank OrmTypeName gets neither, even when they are set.
                if (!string.IsNullOrEmpty(sourceOrmType.Description))
                {
                    CodeAttributeDeclaration codeAttributeDeclaration =
                        new CodeAttributeDeclaration(
                            new CodeTypeReference(
                                typeof(LanguageDescriptionAttribute)),
                            new CodeAttributeArgument[]
                            {
                                new CodeAttributeArgument
                                {
                                    Name = null,
                                    Value =
                                        new CodePrimitiveExpression(
                                            sourceOrmType.Description)
                                }
                            });
                    targetCodeTypeDeclaration.CustomAttributes.Add(codeAttributeDeclaration);

                    AddReferencedAssemblies(typeof(LanguageDescriptionAttribute), ref codeCompileUnit);
                }

                if (!string.IsNullOrEmpty(sourceOrmType.DisplayName))
                {
                    CodeAttributeDeclaration codeAttributeDeclaration =
                        new CodeAttributeDeclaration(
                            new CodeTypeReference(
                                typeof(LanguageDisplayNameAttribute)),
                            new CodeAttributeArgument[]
                            {
                                new CodeAttributeArgument
                                {
                                    Name = null,
                                    Value =
                                        new CodePrimitiveExpression(
                                            sourceOrmType.DisplayName)
                                }
                            });
                    targetCodeTypeDeclaration.CustomAttributes.Add(codeAttributeDeclaration);

                    AddReferencedAssemblies(typeof(LanguageDisplayNameAttribute), ref codeCompileUnit);
                }
            }

            // The declaration joins the namespace before its members are complete. The later steps
            // keep changing the same object, so what they add still appears in the generated code.
            targetCodeNamespace.Types.Add(targetCodeTypeDeclaration);

            // Extension key properties and the IIsExtension marker are added only when the class
            // extends another class and automatic field creation is not disabled.
            if (!string.IsNullOrEmpty(sourceOrmType.ClassToExtend) && !sourceOrmType.DisableAutomaticCreationOfFields)
            {
                AddExtensionFields(sourceOrmType, ref targetCodeNamespace, ref targetCodeTypeDeclaration, ref codeCompileUnit, ormTypeInfoContainer, listOfCompilationInstructions);
            }

            // Properties come from OrmFieldClass instructions whose OrmTypeDefinition equals this
            // class's, in instruction order. This runs before AddRelations, so relations can find
            // these properties by name.
            foreach (OrmFieldClass field in listOfCompilationInstructions.OfType<OrmFieldClass>().Where(w => w.OrmTypeDefinition == sourceOrmType.OrmTypeDefinition))
            {
                AddOrmFieldProperty(targetCodeTypeDeclaration, field, ref codeCompileUnit);
            }

            // ExtensionClass names a class that extends this one. This side gets a property typed
            // as that class and the IIsExtended marker.
            if (!string.IsNullOrEmpty(sourceOrmType.ExtensionClass))
            {
                AddExtendedProperty(sourceOrmType, ref targetCodeTypeDeclaration);
            }

            // Relations run last because they look up the properties created above and add
            // navigation properties of their own.
            codeCompileUnit = AddRelations(codeCompileUnit, sourceOrmType, listOfCompilationInstructions, targetCodeTypeDeclaration, ormTypeInfoContainer);
        }

        /// <summary>
        /// Adds the relationship from a NonPrimaryKey Field to a PrimaryKey field
        /// </summary>
        /// <param name="codeCompileUnit"></param>
        /// <param name="sourceOrmType"></param>
        /// <param name="listOfCompilationInstructions"></param>
        /// <param name="targetCodeTypeDeclaration"></param>
        /// <param name="ormTypeInfoContainer"></param>
        /// <returns></returns>
        private static CodeCompileUnit AddRelations(CodeCompileUnit codeCompileUnit, OrmTypeClass sourceOrmType, List<ICompileClass> listOfCompilationInstructions,
            CodeTypeDeclaration targetCodeTypeDeclaration, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            // First pass: relations in which this class is the child, holding the foreign key
            // fields.
            foreach (OrmRelationClass relation in listOfCompilationInstructions.OfType<OrmRelationClass>()
                .Where(r => r.ChildOrmTypeDefinition == sourceOrmType.OrmTypeDefinition).ToList())
            {
                // innerId counts the relation fields, so each foreign key attribute in this
                // relation gets its field's position as its column order.
                int innerId = 0;

                foreach (OrmRelationFieldClass field in relation.RelationFields)
                {
                    PropertyInfo inheritedPropertyInfo = null;
                    // Check if the property was already created
                    CodeTypeMember existingProperty =
                        targetCodeTypeDeclaration.Members.OfType<CodeTypeMember>().Where(p => p.Name == field.ChildFieldName)
                            .FirstOrDefault();

                    // If not, check if the property has to be inherited AND is virtual. Add if so
                    if (existingProperty == null && !string.IsNullOrEmpty(sourceOrmType.InheritsDefinition))
                    {
                        Type inherits =
                            AssemblyFunctions.GetTypeFromFullyQualifiedName(sourceOrmType.InheritsDefinition);

                        // Unlike GenerateTypeDeclaration, which falls back to a name string,
                        // relation handling needs the base Type itself and throws when the name
                        // cannot be resolved or the base lacks the property.
                        if (inherits == null)
                        {
                            throw new Exception($"Type definition could not be parsed: {sourceOrmType.InheritsDefinition}");
                        }

                        AddReferencedAssemblies(inherits, ref codeCompileUnit);
                        inheritedPropertyInfo = inherits.GetProperty(field.ChildFieldName);

                        if (inheritedPropertyInfo == null)
                        {
                            throw new Exception($"Couldn't find child field {field.ChildFieldName} for type: {sourceOrmType.InheritsDefinition}");
                        }

                        // Both accessors must exist and be virtual for an override to be
                        // generated; a missing accessor counts as not virtual. A non-virtual
                        // inherited property gets no generated member, so it receives no foreign
                        // key attributes, but innerId still advances.
                        bool isGetVirtual = inheritedPropertyInfo.GetGetMethod()?.IsVirtual ?? false;
                        bool isSetVirtual = inheritedPropertyInfo.GetSetMethod()?.IsVirtual ?? false;

                        if (isGetVirtual && isSetVirtual)
                        {
                            existingProperty = AddProperty(targetCodeTypeDeclaration, field.ChildFieldName,
                                inheritedPropertyInfo.PropertyType.FullName, true, false);
                        }
                    }

                    // Each key property gets two foreign key attributes. The unqualified
                    // ForeignKeyAttribute takes the navigation property, position and parent
                    // field; the Data Annotations one takes only the navigation property. For
                    // example, relation 'Order' with fields OrderId→Id then LineNo→No gives
                    // OrderId ForeignKey("Order", 0, "Id") and LineNo ForeignKey("Order", 1,
                    // "No").
                    if (existingProperty != null)
                    {
                        // Add a foreign key attribute to connect it to the parent child type
                        CodeAttributeDeclaration foreignKeyAttribute = new CodeAttributeDeclaration(
                            new CodeTypeReference(typeof(ForeignKeyAttribute)),
                            new CodeAttributeArgument[]
                            {
                                      new CodeAttributeArgument {
                                   Name = null,
                                   Value = new CodePrimitiveExpression(relation.NavigationProperty)},
                                      new CodeAttributeArgument {
                                   Name = null,
                                   Value = new CodePrimitiveExpression(innerId)},
                                      new CodeAttributeArgument {
                                   Name = null,
                                   Value = new CodePrimitiveExpression(field.ParentFieldName)}
                            });
                        existingProperty.CustomAttributes.Add(foreignKeyAttribute);
                        AddReferencedAssemblies(typeof(ForeignKeyAttribute), ref codeCompileUnit);


                        foreignKeyAttribute = new CodeAttributeDeclaration(
                             new CodeTypeReference(typeof(System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute)),
                             new CodeAttributeArgument[]
                             {
                                      new CodeAttributeArgument {
                                   Name = null,
                                   Value = new CodePrimitiveExpression(relation.NavigationProperty)}
                             });
                        existingProperty.CustomAttributes.Add(foreignKeyAttribute);
                        AddReferencedAssemblies(typeof(System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute), ref codeCompileUnit);


                        // Copy the attributes of the inherited property
                        if (inheritedPropertyInfo != null)
                        {
                            foreach (CustomAttributeData d in inheritedPropertyInfo.CustomAttributes)
                            {
                                CodeAttributeDeclaration foreignKeyAttribute2 = new CodeAttributeDeclaration(
                                    new CodeTypeReference(d.AttributeType));

                                foreach (var a in d.ConstructorArguments)
                                {
                                    CodeAttributeArgument attributeArgument =
                                        new CodeAttributeArgument(new CodePrimitiveExpression(a.Value));

                                    foreignKeyAttribute2.Arguments.Add(attributeArgument);
                                }

                                foreach (var arg in d.NamedArguments)
                                {
                                    CodeAttributeArgument codeAttributeArgument = new CodeAttributeArgument(
                                        arg.MemberName,new CodePrimitiveExpression(arg.TypedValue.Value)
                                    );

                                    foreignKeyAttribute2.Arguments.Add(codeAttributeArgument);

                                }

                                existingProperty.CustomAttributes.Add(foreignKeyAttribute2);
                            }
                        }
                    }

                    innerId++;
                }

                // Get or create navigation property
                CodeTypeMember targetNavigationProperty = AddPropertyFromFullyQualifiedName(targetCodeTypeDeclaration,
                relation.NavigationProperty,
                relation.ParentOrmTypeDefinition);

                // For extended-holder relations, the navigation property also gets
                // CollectionForeignKeyAttribute naming the child's simple type name.
                if (relation.IsExtendedHolder)
                {
                    CodeAttributeDeclaration codeAttributeDeclaration =
                        new CodeAttributeDeclaration(
                            new CodeTypeReference(typeof(CollectionForeignKeyAttribute)),
                            new CodeAttributeArgument[]
                            {
                                new CodeAttributeArgument {
                           Name = null,
                           Value = new CodePrimitiveExpression(
                               AssemblyFunctions.GetTypeNameFromFullyQualifiedName(
                                   relation.ChildOrmTypeDefinition))}
                            });

                    targetNavigationProperty.CustomAttributes.Add(codeAttributeDeclaration);
                }

                // A parent that is not generated in this run must resolve to an existing loaded
                // type, so its assembly and dependencies are referenced. A generated parent sits
                // in the same unit and needs no reference.
                if (listOfCompilationInstructions.OfType<OrmTypeClass>().Where(o => o.OrmTypeDefinition == relation.ParentOrmTypeDefinition).FirstOrDefault() == null)
                {
                    // Only add new type definition if it didnt exist before
                    AddReferencedAssemblies(AssemblyFunctions.GetTypeFromFullyQualifiedName(relation.ParentOrmTypeDefinition), ref codeCompileUnit);
                }
            }

            // Create target -> source relationship from previously created navigation property,
            // for the relations that name a collection property
            foreach (OrmRelationClass relation in listOfCompilationInstructions.OfType<OrmRelationClass>()
                .Where(r => r.ParentOrmTypeDefinition == sourceOrmType.OrmTypeDefinition && !string.IsNullOrEmpty(r.CollectionProperty)).ToList())
            {
                AddInverseNavigationProperty(targetCodeTypeDeclaration, relation);
            }

            return codeCompileUnit;
        }

        /// <summary>
        /// Creates an inverse navigation property
        /// </summary>
        /// <param name="targetCodeTypeDeclaration"></param>
        /// <param name="ormRelationClass"></param>
        /// <returns></returns>
        private static CodeTypeMember AddInverseNavigationProperty(CodeTypeDeclaration targetCodeTypeDeclaration,
                                                          OrmRelationClass ormRelationClass)
        {
            // The property is a List of the child type, null until set. Its result is marked
            // Public again afterwards.
            string defaultConstructorTypeValue = "System.Collections.Generic.List<"
                                                 + AssemblyFunctions.GetFullTypeNameFromFullyQualifiedName(
                                                     ormRelationClass.ChildOrmTypeDefinition) + ">";
            // The property type is the child's full type name wrapped in
            // System.Collections.Generic.List<...>, built as a string because the child type may
            // only exist in this unit.
            CodeTypeMember newProperty = AddProperty(targetCodeTypeDeclaration,
                ormRelationClass.CollectionProperty,
                defaultConstructorTypeValue, false, false);

            newProperty.Attributes = MemberAttributes.Public;

            // CollectionForeignKeyAttribute and InverseProperty both name the child's navigation
            // property, pairing this collection with that single-valued property. For example,
            // child OrderLine with navigation 'Order' and collection 'Lines' gives the parent
            // 'List<OrderLine> Lines' marked InverseProperty("Order").
            CodeAttributeDeclaration codeAttributeDeclaration =
                new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(CollectionForeignKeyAttribute)),
                    new CodeAttributeArgument[]
                    {
                                    new CodeAttributeArgument
                                    {
                                        Name = null,
                                        Value = new CodePrimitiveExpression(ormRelationClass.NavigationProperty)
                                    }
                    });
            newProperty.CustomAttributes.Add(codeAttributeDeclaration);

            codeAttributeDeclaration =
                new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(System.ComponentModel.DataAnnotations.Schema.InversePropertyAttribute)),
                    new CodeAttributeArgument[]
                    {
                                    new CodeAttributeArgument
                                    {
                                        Name = null,
                                        Value = new CodePrimitiveExpression(ormRelationClass.NavigationProperty)
                                    }
                    });
            newProperty.CustomAttributes.Add(codeAttributeDeclaration);

            return newProperty;
        }

        /// <summary>
        /// Creates a property, with get and set methods
        /// </summary>
        /// <param name="targetCodeTypeDeclaration"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyTypeFullyQualifiedName"></param>
        /// <returns></returns>
        private static CodeTypeMember AddPropertyFromFullyQualifiedName(CodeTypeDeclaration targetCodeTypeDeclaration, string propertyName,
                                                          string propertyTypeFullyQualifiedName)
        {
            // Resolves the property type from the fully qualified definition through
            // AssemblyFunctions. The result is a plain backed property, not an override, with no
            // initializer.
            return AddProperty(targetCodeTypeDeclaration, propertyName, 
                AssemblyFunctions.GetFullTypeNameFromFullyQualifiedName(
                    propertyTypeFullyQualifiedName), false, false);
        }

        /// <summary>
        /// Creates a Type based on a defined Orm Type
        /// </summary>
        /// <param name="sourceOrmType"></param>
        /// <param name="targetNamesSpace"></param>
        /// <param name="targetCodeTypeDeclaration"></param>
        /// <param name="codeCompileUnit"></param>
        /// <param name="ormTypeInfoContainer"></param>
        /// <param name="listOfCompilationInstructions"></param>
        private static void AddExtensionFields(OrmTypeClass sourceOrmType, ref CodeNamespace targetNamesSpace, ref CodeTypeDeclaration targetCodeTypeDeclaration,
            ref CodeCompileUnit codeCompileUnit, OrmTypeInfoContainer ormTypeInfoContainer, List<ICompileClass> listOfCompilationInstructions)
        {
            // Add the primary key base type
            {
                // The key base class is added unless an inherited base class is defined, and it
                // goes first, ahead of the interfaces. The null check never fails because typeof
                // never yields null.
                Type primaryKeyAttributeType = typeof(OfflineGuidPrimaryKey);

                // Index 0 is needed because C# requires the base class to come before the
                // interfaces, which GenerateTypeDeclaration has already added.
                if (primaryKeyAttributeType != null && string.IsNullOrEmpty(sourceOrmType.InheritsDefinition))
                {
                    AddHierarchyReferencedAssemblies(primaryKeyAttributeType, ref codeCompileUnit);
                    targetNamesSpace.Imports.Add(new CodeNamespaceImport(primaryKeyAttributeType.Namespace));
                    targetCodeTypeDeclaration.BaseTypes.Insert(0, new CodeTypeReference(primaryKeyAttributeType));
                }
            }

            // Add the primary key fields
            var orderedPrimaryKeyFields = listOfCompilationInstructions.OfType<OrmFieldClass>().Where(w => w.OrmTypeDefinition == sourceOrmType.ClassToExtend && w.PrimaryKeyColumnOrder.HasValue).ToList()
                .OrderBy(f => f.PrimaryKeyColumnOrder).ToList();

            // Key fields come from this run's instructions for the extended class, when any of
            // them has a PrimaryKeyColumnOrder, sorted by that order. Each becomes a property
            // named after the extended type plus the field name, with the column order as its
            // foreign key position. For example, extending Customer, whose key Id has order 0,
            // gives CustomerId with ForeignKey("Customer", 0).
            if (orderedPrimaryKeyFields.Count > 0)
            {
                foreach (var field in orderedPrimaryKeyFields)
                {
                    string className = AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceOrmType.ClassToExtend);
                    AddExtendedKeyProperty(ref targetCodeTypeDeclaration, sourceOrmType, className + field.FieldName, field.FieldType,
                        ref codeCompileUnit, field.PrimaryKeyColumnOrder.Value, false);
                }
            }
            else
            {
                // Otherwise the extended class is treated as an existing type: its OrmTypeInfo is
                // fetched or registered in the container, and only a table-backed one supplies
                // keys, numbered from 0 in PrimaryKey field order. A type without a table name, or
                // with no OrmTypeInfo, gets no key properties.
                Type extendType = AssemblyFunctions.GetTypeFromFullyQualifiedName(sourceOrmType.ClassToExtend);
                OrmTypeInfo extendOrmTypeInfo = ormTypeInfoContainer.TryGetAndRegisterOrmType(extendType);

                if (extendOrmTypeInfo != null && !string.IsNullOrEmpty(extendOrmTypeInfo.TableName))
                {
                    int currentKeyIndex = 0;
                    foreach (var keyField in extendOrmTypeInfo.PrimaryKey.Fields)
                    {
                        string className = AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceOrmType
                            .ClassToExtend);

                        AddExtendedKeyProperty(ref targetCodeTypeDeclaration, sourceOrmType, className + keyField.FieldName, keyField.Type, ref codeCompileUnit, currentKeyIndex,
                            false);

                        // The extended type's references are added inside the loop, so a primary
                        // key with no fields adds none; repeats on later keys are filtered out.
                        AddReferencedAssemblies(extendOrmTypeInfo.OriginalType, ref codeCompileUnit);

                        currentKeyIndex++;
                    }
                }
            }

            // Add an interface to help identify extended types itarate
            Type extensionInterface = typeof(IIsExtension);

            // typeof never yields null, so the marker interface is always appended, after every
            // other base type added so far.
            if (extensionInterface != null)
            {
                AddHierarchyReferencedAssemblies(extensionInterface, ref codeCompileUnit);
                targetNamesSpace.Imports.Add(new CodeNamespaceImport(extensionInterface.Namespace));
                targetCodeTypeDeclaration.BaseTypes.Add(extensionInterface);
            }

        }

        /// <summary>
        /// Creates two fields (Guid system field and navigation field). The navigation field is the first element
        /// </summary>
        /// <param name="baseProperty"></param>
        /// <param name="codeCompileUnit"></param>
        /// <returns></returns>
        private static CodeTypeMember[] CreateGuidFields(string baseProperty, ref CodeCompileUnit codeCompileUnit)
        {
            CodeTypeMember[] retVal = new CodeTypeMember[2];

            var guidId = string.Format("{0}_GUID",
                baseProperty);
            var guidFieldName = string.Format("{0}SystemGuidProperty",
                baseProperty, guidId);

            var codeextendClassGuidField = new CodeMemberField(typeof(string), guidFieldName);
            codeextendClassGuidField.Attributes = MemberAttributes.Public;

            CodeAttributeDeclaration codeAttributeDeclaration =
                new CodeAttributeDeclaration(new CodeTypeReference(typeof(SystemFieldAttribute)));

            codeextendClassGuidField.CustomAttributes.Add(codeAttributeDeclaration);
            AddReferencedAssemblies(typeof(SystemFieldAttribute), ref codeCompileUnit);
            retVal[1] = codeextendClassGuidField;

            var navigationPropertyFieldName = string.Format("_{0}_navigation",
                guidId);
            var extendClassNavigationProperty = new CodeMemberField(typeof(string), navigationPropertyFieldName);
            extendClassNavigationProperty.Attributes = MemberAttributes.Private;

            retVal[0] = extendClassNavigationProperty;

            return retVal;
        }

        /// <summary>
        /// Adds a proeprty that makes a type it is extending, extended
        /// </summary>
        /// <param name="sourceOrmType"></param>
        /// <param name="targetCodeTypeDeclaration"></param>
        /// <returns></returns>
        private static CodeTypeMember AddExtendedProperty(OrmTypeClass sourceOrmType, ref CodeTypeDeclaration targetCodeTypeDeclaration)
        {
            // The property name is the OrmTypeExtendedPropertyName constant, so every extended
            // type exposes its extension under the same name, typed as the extension class.
            var newProp = AddProperty(targetCodeTypeDeclaration,
                OrmTypeExtendedPropertyName,
                AssemblyFunctions.GetFullTypeNameFromFullyQualifiedName(sourceOrmType.ExtensionClass), false, false);

            // CollectionForeignKeyAttribute carries this class's simple type name, taken from
            // OrmTypeDefinition.
            CodeAttributeDeclaration codeAttributeDeclaration =
               new CodeAttributeDeclaration(
                   new CodeTypeReference(
                       typeof(CollectionForeignKeyAttribute)),
                   new CodeAttributeArgument[]
                   {
                                    new CodeAttributeArgument
                                    {
                                        Name = null,
                                        Value = new CodePrimitiveExpression(AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceOrmType.OrmTypeDefinition))
                                    }
                   });

            newProp.CustomAttributes.Add(codeAttributeDeclaration);

            // IIsExtended is appended at the end of BaseTypes, after any base class and interfaces
            // added earlier.
            targetCodeTypeDeclaration.BaseTypes.Add(typeof(IIsExtended));

            return newProp;
        }

        /// <summary>
        /// Adds a property to a type based on the Orm Field a class is extending.
        /// </summary>
        /// <param name="codeTypeDeclaration">Type to create property on</param>
        /// <param name="ormFieldClass">Orm Field to add it based on</param>
        /// <param name="codeCompileUnit">Unit to add dependencies to</param>
        /// <returns></returns>
        private static CodeTypeMember AddOrmFieldProperty(CodeTypeDeclaration codeTypeDeclaration, OrmFieldClass ormFieldClass,
            ref CodeCompileUnit codeCompileUnit)
        {
            // FieldType's full name is used when set; otherwise the textual FieldTypeDescriptor
            // supplies the type. IsFilledWithGuid gives the backing field a new GUID string for
            // each instance.
            var newProp = AddProperty(codeTypeDeclaration, ormFieldClass.FieldName,
                ormFieldClass.FieldType?.FullName ?? ormFieldClass.FieldTypeDescriptor, false, ormFieldClass.IsFilledWithGuid);

            // Attributes are added in a fixed order: manually entered, description, display name,
            // key markers, system field, then custom ones. Each addition also references the
            // attribute's assembly.
            if (ormFieldClass.IsManuallyEntered)
            {
                CodeAttributeDeclaration codeAttributeDeclaration = new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(IsManuallyEnteredAttribute)));

                newProp.CustomAttributes.Add(codeAttributeDeclaration);

                AddReferencedAssemblies(typeof(IsManuallyEnteredAttribute), ref codeCompileUnit);
            }

            if (!string.IsNullOrEmpty(ormFieldClass.Description))
            {
                CodeAttributeDeclaration codeAttributeDeclaration =
                    new CodeAttributeDeclaration(
                        new CodeTypeReference(
                            typeof(LanguageDescriptionAttribute)),
                        new CodeAttributeArgument[]
                        {
                                        new CodeAttributeArgument
                                        {
                                            Name = null,
                                            Value =
                                                new CodePrimitiveExpression(
                                                    ormFieldClass.Description)
                                        }
                        });
                newProp.CustomAttributes.Add(codeAttributeDeclaration);
                AddReferencedAssemblies(typeof(LanguageDescriptionAttribute), ref codeCompileUnit);
            }

            if (!string.IsNullOrEmpty(ormFieldClass.DisplayName))
            {

                CodeAttributeDeclaration codeAttributeDeclaration =
                    new CodeAttributeDeclaration(
                        new CodeTypeReference(
                            typeof(LanguageDisplayNameAttribute)),
                        new CodeAttributeArgument[]
                        {
                                        new CodeAttributeArgument
                                        {
                                            Name = null,
                                            Value =
                                                new CodePrimitiveExpression(
                                                    ormFieldClass.DisplayName)
                                        }
                        });
                newProp.CustomAttributes.Add(codeAttributeDeclaration);
                AddReferencedAssemblies(typeof(LanguageDisplayNameAttribute), ref codeCompileUnit);

            }

            // A field with a primary key order gets PrimaryKeyAttribute carrying that order, plus
            // the Data Annotations KeyAttribute. For example, order 1 emits PrimaryKey(1) and Key.
            if (ormFieldClass.PrimaryKeyColumnOrder.HasValue)
            {
                CodeAttributeDeclaration codeAttributeDeclaration = new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(PrimaryKeyAttribute)),
                    new CodeAttributeArgument[]
                    {
                        new CodeAttributeArgument{Name = null,Value = new CodePrimitiveExpression(ormFieldClass.PrimaryKeyColumnOrder)}
                    }
                    );
                newProp.CustomAttributes.Add(codeAttributeDeclaration);
                AddReferencedAssemblies(typeof(PrimaryKeyAttribute), ref codeCompileUnit);

                codeAttributeDeclaration = new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(KeyAttribute)));

                newProp.CustomAttributes.Add(codeAttributeDeclaration);
                AddReferencedAssemblies(typeof(KeyAttribute), ref codeCompileUnit);
            }

            // SystemFieldAttribute is added by default; setting DoNotAddOrmSystemField leaves it
            // off.
            if (!ormFieldClass.DoNotAddOrmSystemField)
            {
                CodeAttributeDeclaration codeAttributeDeclaration = new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(SystemFieldAttribute)));

                newProp.CustomAttributes.Add(codeAttributeDeclaration);

                AddReferencedAssemblies(typeof(SystemFieldAttribute), ref codeCompileUnit);
            }

            #region Create attributes

            // Custom field attributes follow the same argument rules as class-level ones: enum
            // values become EnumType.Member references, other values become literals, and an empty
            // Name makes the argument positional.
            foreach (OrmCustomAttributeClass customAttribute in ormFieldClass.Attributes)
            {
                List<CodeAttributeArgument> codeArguements = new List<CodeAttributeArgument>();

                foreach (OrmCustomAttributeParameterClass parameter in
                         customAttribute.Parameters)
                {
                    if (parameter.IsEnum)
                    {
                        codeArguements.Add(new CodeAttributeArgument()
                        {
                            Name = parameter.Name,
                            Value = new CodeFieldReferenceExpression(
                            new CodeTypeReferenceExpression(parameter.Type),
                            parameter.Value.ToString())
                        });
                    }
                    else
                    {
                        codeArguements.Add(new CodeAttributeArgument()
                        {
                            Name = parameter.Name,
                            Value = new CodePrimitiveExpression(parameter.Value)
                        });
                    }

                }

                CodeAttributeDeclaration codeAttributeDeclaration = new CodeAttributeDeclaration(
                    new CodeTypeReference(customAttribute.Type),
                    codeArguements.ToArray()
                    );

                newProp.CustomAttributes.Add(codeAttributeDeclaration);
                AddReferencedAssemblies(customAttribute.Type, ref codeCompileUnit);
            }

            #endregion

            return newProp;
        }

        /// <summary>
        /// Adds a property based on a child type
        /// </summary>
        /// <param name="targetCodeTypeDeclaration"></param>
        /// <param name="sourceClass"></param>
        /// <param name="propertyName"></param>
        /// <param name="extendedType"></param>
        /// <param name="codeCompileUnit"></param>
        /// <param name="id"></param>
        /// <param name="isFilledWithGuid"></param>
        private static void AddExtendedKeyProperty(ref CodeTypeDeclaration targetCodeTypeDeclaration, OrmTypeClass sourceClass, string propertyName,
            Type extendedType, ref CodeCompileUnit codeCompileUnit, int id, bool isFilledWithGuid)
        {
            // Each key produces two properties: the key value, which carries foreign key and
            // system attributes, and a navigation property named after the extended class.
            // Extending with several keys adds that navigation property with the first key only.
            CodeTypeMember extendClassDataMember = AddProperty(targetCodeTypeDeclaration, propertyName, extendedType.FullName, false, isFilledWithGuid);

            // The unqualified ForeignKeyAttribute gets the extended class's simple name and the
            // key position; the Data Annotations one gets only the name. For example, extending
            // Customer with key Id at position 0 gives CustomerId marked ForeignKey("Customer",
            // 0), ForeignKey("Customer") and SystemField.
            CodeAttributeDeclaration foreignKeyAttribute = new CodeAttributeDeclaration(
                          new CodeTypeReference(typeof(ForeignKeyAttribute)),
                          new CodeAttributeArgument[]
                          {
                        new CodeAttributeArgument {
                                     Name = null,
                                     Value = new CodePrimitiveExpression(AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceClass.ClassToExtend))},
                        new CodeAttributeArgument {
                                     Name = null,
                                     Value = new CodePrimitiveExpression(id)}

                          });

            extendClassDataMember.CustomAttributes.Add(foreignKeyAttribute);
            AddReferencedAssemblies(typeof(ForeignKeyAttribute), ref codeCompileUnit);

            foreignKeyAttribute = new CodeAttributeDeclaration(

            new CodeTypeReference(typeof(System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute)),

            new CodeAttributeArgument[]
            {
            new CodeAttributeArgument {
                 Name = null,
                 Value = new CodePrimitiveExpression(AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceClass.ClassToExtend))}

            });

            extendClassDataMember.CustomAttributes.Add(foreignKeyAttribute);
            AddReferencedAssemblies(typeof(System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute), ref codeCompileUnit);

            CodeAttributeDeclaration codeAttributeDeclaration =
                    new CodeAttributeDeclaration(
                        new CodeTypeReference(
                            typeof(SystemFieldAttribute)));
            extendClassDataMember.CustomAttributes.Add(codeAttributeDeclaration);
            AddReferencedAssemblies(typeof(SystemFieldAttribute), ref codeCompileUnit);

            // Now add the navigational property, unless an earlier key added it
            if (targetCodeTypeDeclaration.Members.OfType<CodeTypeMember>().Any(m => m.Name == AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceClass.ClassToExtend)))
            {
                return;
            }

            // The navigation property is named after the extended class's simple name and typed by
            // its full name, for example Customer of type Customer.
            extendClassDataMember = AddProperty(targetCodeTypeDeclaration,
                AssemblyFunctions.GetTypeNameFromFullyQualifiedName(sourceClass.ClassToExtend),
                AssemblyFunctions.GetFullTypeNameFromFullyQualifiedName(sourceClass.ClassToExtend), false, false);

            // Mark that the navigational property is an Extender
            codeAttributeDeclaration =
                new CodeAttributeDeclaration(
                    new CodeTypeReference(
                        typeof(OrmTypeIsExtendedFromPropertyAttribute)));
            // The marker attribute distinguishes this navigation property from relation navigation
            // properties, which carry no such attribute.
            extendClassDataMember.CustomAttributes.Add(codeAttributeDeclaration);
            AddReferencedAssemblies(typeof(OrmTypeIsExtendedFromPropertyAttribute), ref codeCompileUnit);
        }


        /// <summary>
        /// Compile multiple classes to assemblies
        /// </summary>
        /// <param name="listOfCompilationInstructions"></param>
        /// <param name="ormTypeInfoContainer"></param>
        /// <param name="loadedClasses"></param>
        /// <param name="trialId"></param>
        /// <param name="fileName"></param>
        /// <param name="ReferenceTypesToAdd"></param>
        /// <param name="memoryOnly"></param>
        /// <returns></returns>
        public static Assembly CompileClasses(List<ICompileClass> listOfCompilationInstructions,
            OrmTypeInfoContainer ormTypeInfoContainer, List<string> loadedClasses, string trialId, string fileName = null, List<Type> ReferenceTypesToAdd = null,
            bool memoryOnly = false)
        {
            CodeCompileUnit codeCompileUnit = null;

            // An empty or null trialId falls back to the container's CompilationId, which
            // CompileDom then uses to name the output assembly.
            string currentTrialId = trialId;

            if (string.IsNullOrEmpty(currentTrialId))
            {
                currentTrialId = ormTypeInfoContainer.CompilationId;
            }

            // Three passes over EnableCompile (Before, None, After) set the order in which classes
            // enter the shared unit. Classes listed in loadedClasses by OrmTypeDefinition are
            // skipped. An OrmTypeClass whose EnableCompile holds any other value is not compiled
            // here.
            foreach (OrmTypeClass typeClass in listOfCompilationInstructions.OfType<OrmTypeClass>().Where(o => o.EnableCompile == CompileValueEnum.Before))
            {
                if (!loadedClasses.Contains(typeClass.OrmTypeDefinition))
                {
                    // The first call creates the unit, and every later call returns that same
                    // unit, so all classes accumulate in one compilation.
                    codeCompileUnit = CompileClass(typeClass, listOfCompilationInstructions, currentTrialId, codeCompileUnit, ormTypeInfoContainer, ReferenceTypesToAdd);
                }
            }

            foreach (OrmTypeClass ormTypeClass in listOfCompilationInstructions.OfType<OrmTypeClass>().Where(o => o.EnableCompile == CompileValueEnum.None))
            {
                if (!loadedClasses.Contains(ormTypeClass.OrmTypeDefinition))
                {
                    codeCompileUnit = CompileClass(ormTypeClass, listOfCompilationInstructions, currentTrialId, codeCompileUnit, ormTypeInfoContainer,
                        ReferenceTypesToAdd);
                }
            }

            foreach (OrmTypeClass ormTypeClass in listOfCompilationInstructions.OfType<OrmTypeClass>().Where(o => o.EnableCompile == CompileValueEnum.After))
            {
                if (!loadedClasses.Contains(ormTypeClass.OrmTypeDefinition))
                {
                    codeCompileUnit = CompileClass(ormTypeClass, listOfCompilationInstructions, currentTrialId, codeCompileUnit, ormTypeInfoContainer,
     ReferenceTypesToAdd);
                }
            }

            // All classes are compiled at once. If every class was skipped, the unit is still null
            // and the method returns null.
            return CompileDom(codeCompileUnit, currentTrialId, fileName, memoryOnly);
        }
        #endregion
    }
}

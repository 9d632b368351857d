using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using galvotor.Library.Assemblies;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.CustomFields.TypeGenerator;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Wrappers;
#if ENTITYFRAMEWORK
using galvotor.Storage.Ef;
using System.Data.Entity;
#endif

/// <summary>
///     Builds and compiles the generated ORM model classes from an <see cref="OrmTypeInfoContainer" />.
/// </summary>
internal static partial class OrmSchemaBuilder
{
    /// <summary>
    /// Collects every failure in the returned wrapper and never throws; an exception anywhere in
    /// the body becomes one error message built from its text.
    /// </summary>
    internal static BaseLocalizableResultWrapper BuildOrmModel(OrmTypeInfoContainer container, List<string> references,
                                                               string compilationId)
    {
        var result = new BaseLocalizableResultWrapper();
        try
        {
            ILocalizedString error;
            var compileClasses = new List<ICompileClass>();
            List<OrmTypeInfo> typeInfos = container.OrmTypeInfos.Where(IsIncludedTypeInfo).ToList();
            // The context class is added to the list before any field classes, and each field
            // later copies its type definition, tying the fields to this class.
            OrmTypeClass typeClass = CreateTypeClass(container, out error, ref compileClasses, compilationId);
            if (error != null)
            {
                result.AddErrorMessage(error);
            }
            foreach (OrmTypeInfo typeInfo in typeInfos.Where(IsTableTypeInfo))
            {
                // The out error is reset for each call, so every non-null value is reported
                // separately and the loop keeps going after an error.
                AddTypeClass(typeClass, typeInfo.DatabaseType, out error, ref compileClasses, compilationId);
                if (error != null)
                {
                    result.AddErrorMessage(error);
                }
            }
            // An empty or null compilation id falls back to the container's id; CreateTypeClass
            // applies the same rule, so both names agree.
            string id = compilationId;
            if (string.IsNullOrEmpty(id))
            {
                id = container.CompilationId;
            }
            var referencedTypes = new List<Type>();
            // Only the first matching type is added as a reference; any other matches are ignored.
            OrmTypeInfo referencedTypeInfo = typeInfos.FirstOrDefault(IsReferencedTypeInfo);
            if (referencedTypeInfo != null)
            {
                referencedTypes.Add(referencedTypeInfo.DatabaseType);
            }
            referencedTypes.Add(typeof (EntityAttribute));
            referencedTypes.Add(typeof (LanguageDisplayNameAttribute));
            // The unmodified compilationId is passed here, while the resolved id is used only to
            // build the name string.
            Generator.CompileClasses(compileClasses, container, references, compilationId,
                                     StringLookup.Get(425977336) + id + StringLookup.Get(425977303), referencedTypes,
                                     false);
        }
        catch (Exception exception)
        {
            result.AddErrorMessage(new LocalizedString(exception.Message));
        }
        return result;
    }

    internal static OrmTypeClass CreateTypeClass(OrmTypeInfoContainer container, out ILocalizedString error,
                                                 ref List<ICompileClass> compileClasses, string compilationId)
    {
        error = null;
        string id = compilationId;
        if (string.IsNullOrEmpty(id))
        {
            id = container.CompilationId;
        }
        var typeClass = new OrmTypeClass();
        typeClass.OrmTypeDefinition = StringLookup.Get(425977132) + id + StringLookup.Get(425977093) + id;
#if ENTITYFRAMEWORK
        typeClass.InheritsDefinition = AssemblyFunctions.GetFullyQualifiedName(typeof (DataBase));
        // Every public constructor of the storage base gets a matching constructor on the
        // generated class, with the same parameter types and names, so it can pass them through.
        foreach (ConstructorInfo constructor in typeof (DataBase).GetConstructors())
        {
            var constructorClass = new OrmTypeConstructorClass();
            foreach (ParameterInfo parameter in constructor.GetParameters())
            {
                constructorClass.Parameters.Add(new OrmTypeConstructorParameterClass
                    {
                        Type = parameter.ParameterType,
                        Name = parameter.Name
                    });
            }
            typeClass.Constructors.Add(constructorClass);
        }
#else
        // The model derives from the Entity Framework context, which is not part of this build.
        throw new NotSupportedException(EntityFrameworkNotAvailable);
#endif
        compileClasses.Add(typeClass);
        return typeClass;
    }

    internal static void AddTypeClass(OrmTypeClass typeClass, Type databaseType, out ILocalizedString error,
                                      ref List<ICompileClass> compileClasses, string compilationId)
    {
        error = null;
        OrmFieldClass fieldClass = CreateFieldClass(databaseType);
        fieldClass.OrmTypeDefinition = typeClass.OrmTypeDefinition;
        // A field equal to one already in the list is skipped, so a type described twice yields
        // one table set, not a duplicate member.
        if (!compileClasses.OfType<OrmFieldClass>().Any(existing => IsSameField(existing, fieldClass)))
        {
            compileClasses.Add(fieldClass);
        }
    }

    private static OrmTypeClass GetOrCreateTypeClass(List<ICompileClass> compileClasses,
                                                     TypeDefinitionStrings definition)
    {
        OrmTypeClass typeClass = compileClasses.OfType<OrmTypeClass>()
                                               .Where(existing => IsSameTypeClass(existing, definition))
                                               .FirstOrDefault();
        // Reuses a matching class so each definition is added to the list at most once.
        if (typeClass == null)
        {
            typeClass = new OrmTypeClass();
            typeClass.OrmTypeDefinition = definition.OrmTypeDefinition;
            typeClass.InheritsDefinition = definition.InheritsDefinition;
            compileClasses.Add(typeClass);
        }
        return typeClass;
    }

    private static OrmFieldClass CreateFieldClass(Type databaseType)
    {
        var fieldClass = new OrmFieldClass();
        // The type needs a TableAttribute; without one GetCustomAttribute returns null and reading
        // Name throws, which BuildOrmModel turns into an error message.
        fieldClass.FieldName = databaseType.GetCustomAttribute<TableAttribute>().Name;
#if ENTITYFRAMEWORK
        // For a type T this yields DbSet<T>, the table set member of the context.
        fieldClass.FieldType = typeof (DbSet<>).MakeGenericType(new[] {databaseType});
#else
        throw new NotSupportedException(EntityFrameworkNotAvailable);
#endif
        return fieldClass;
    }

    private sealed class TypeDefinitionStrings
    {
        internal string OrmTypeDefinition;
        internal string ClassName;
        internal string InheritsDefinition;
        internal string ConstructorText;
        internal string ParameterText;
        internal string ReferenceText;
    }
}

/*
 * Builds and compiles a runtime assembly. The assembly holds a generated class that inherits
 * EntityDbContext and mirrors each public DataBase constructor. That class also gets one DbSet
 * field per persistent entity type not already declared as a generic property on EntityDbContext.
 * CompileEntityAssembly registers the class through CreateOrmTypeClass, then adds fields through
 * AddTypeClass and GetDefinition into the shared compileClasses list. It then gathers the types
 * and assemblies for Generator.CompileClasses. Any exception, including one from GetTypes on a
 * referenced assembly, becomes a message on a local wrapper, and the method returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using galvotor.Library.Assemblies;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.CustomFields.TypeGenerator;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Wrappers;
using galvotor.Storage.Ef;
using galvotor.Storage.Sqlite.SelfContained;

internal static class EntityAssemblyBuilder {
    internal static Assembly CompileEntityAssembly(OrmTypeInfoContainer metadata, List<string> CodeToCompile, string CompilationId, List<Assembly> Referenced)
    {
        Assembly Result = null;
        var wrapper = new BaseLocalizableResultWrapper();
        try
        {
            var compileClasses = new List<ICompileClass>();
            var OrmTypes = metadata.OrmTypeInfos.Where(x => x.IsPersistent == true).ToList();
            ILocalizedString UserMessage;
            var OrmType = CreateOrmTypeClass(metadata, out UserMessage, ref compileClasses, CompilationId);
            if (UserMessage != null)
                wrapper.AddErrorMessage(UserMessage);

            //property like declatations in dbcontext 
            var referencedAssemblies = typeof(EntityDbContext).GetProperties().Where(x => x.PropertyType.IsGenericType);

            // This skips entity types whose OrmTypeName equals the name of a generic property on
            // EntityDbContext, so the generated class does not declare a second member for it.
            foreach (var ormType in OrmTypes.Where(x => referencedAssemblies.All(ra => ra.Name != x.OrmTypeName)))
            {
                AddTypeClass(OrmType,ormType.DatabaseType, out UserMessage, ref compileClasses, CompilationId);
                if (UserMessage != null)
                    wrapper.AddErrorMessage(UserMessage);
            }
               

            if (String.IsNullOrEmpty(CompilationId))
                CompilationId = metadata.CompilationId;

            var assemblyList = new List<Assembly>();
            var types = new List<Type>();
            // When a persistent type named DBTable is present, its CLR type and assembly are also
            // given to the compiler.
            var msSqlOrm = OrmTypes.Where(x => x.OrmTypeName == "DBTable").FirstOrDefault();
            if (msSqlOrm != null)
            {
                types.Add(msSqlOrm.DatabaseType);
                assemblyList.Add(msSqlOrm.DatabaseType.Assembly);
            }

            // Every type from each referenced assembly is passed to the compiler along with the
            // assembly itself.
            foreach (var ass in Referenced)
            {
                assemblyList.Add(ass);
                var assTypes = (ass.GetTypes());
                if (assTypes != null)
                {
                    foreach (var t in assTypes)
                    {
                        types.Add(t);
                    }
                }
            }
            types.Add(typeof(EntityDbContext));
            assemblyList.Add(typeof(EntityDbContext).Assembly);

            types.Add(typeof(DbSet<>));
            assemblyList.Add(typeof(DbSet<>).Assembly);

            types.Add(typeof(DataBase));
            assemblyList.Add(typeof(DataBase).Assembly);

            types.Add(typeof(EntityAttribute));
            assemblyList.Add(typeof(EntityAttribute).Assembly);

            types.Add(typeof(LanguageDisplayNameAttribute));
            assemblyList.Add(typeof(EntityAttribute).Assembly);

            // Appending a fresh Guid to tmpDomain gives each call a distinct domain name.
            var serverCompiledAssembly = Generator.CompileClasses(compileClasses, metadata, CodeToCompile ,CompilationId , "tmpDomain" + Guid.NewGuid().ToString(), types, false);
            Result = serverCompiledAssembly;

        }
        catch (Exception e)
        {
            wrapper.AddErrorMessage(new LocalizedString(e.Message));
        }
        return Result;
    }

    /// <summary>
    /// The class is added to compileClasses and also returned so that callers can attach fields to
    /// it. An empty CompilationId falls back to metadata.CompilationId. An id of X gives the
    /// definition 'public class mslDataBaseX:X'. One constructor entry is made per public DataBase
    /// constructor, copying each parameter's type and name.
    /// </summary>
    internal static OrmTypeClass CreateOrmTypeClass(OrmTypeInfoContainer metadata, out ILocalizedString UserMessage, ref List<ICompileClass> compileClasses, string CompilationId)
    {
        UserMessage = null;
        var compileId = CompilationId;
        if (String.IsNullOrEmpty(compileId))
        {
            compileId = metadata.CompilationId;
        }

        var OrmType = new OrmTypeClass();
        OrmType.OrmTypeDefinition = "public class mslDataBase" + compileId + ":" + compileId;
        OrmType.InheritsDefinition = (typeof(EntityDbContext)).GetFullyQualifiedName();
        foreach (var ci in typeof(DataBase).GetConstructors())
        {
            var constructorClass = new OrmTypeConstructorClass();
            foreach (var p in ci.GetParameters())
            {
                constructorClass.Parameters.Add(new OrmTypeConstructorParameterClass() { Type = p.ParameterType, Name = p.Name });
            }


            OrmType.Constructors.Add(constructorClass);
        }

        compileClasses.Add(OrmType);


        return OrmType;


    }

    /// <summary>
    /// The field takes the parent's OrmTypeDefinition, which ties it to the generated class. It is
    /// added only if no OrmFieldClass with the same FieldName is already listed, so two types that
    /// map to one table name yield a single field. UserMessage is always null here.
    /// </summary>
    internal static void AddTypeClass(OrmTypeClass parentClass, Type type, out ILocalizedString UserMessage, ref List<ICompileClass> compileClasses, string CompilationId)
    {
        UserMessage = null;
        var OrmType = GetDefinition(type);

        OrmType.OrmTypeDefinition = parentClass.OrmTypeDefinition;

        if (!compileClasses.OfType<OrmFieldClass>().Any(x => x.FieldName == OrmType.FieldName))
        {
            compileClasses.Add(OrmType);

        }



    }

    /// <summary>
    /// The field name is the type's TableAttribute name, otherwise the CLR type name. For example,
    /// [Table("Items")] on class Item gives Items. The field type is DbSet&lt;T&gt; over that type.
    /// </summary>
    static OrmFieldClass GetDefinition(Type type)
    {
        var OrmField = new OrmFieldClass();
        OrmField.FieldName = type.GetCustomAttribute<TableAttribute>()?.Name;
        if (OrmField.FieldName == null)
        {
            OrmField.FieldName = type.Name;
        }
        OrmField.FieldType = typeof(DbSet<>).MakeGenericType(type);
        return OrmField;
    }
}

using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.TypeInfo;

internal static partial class OrmSchemaBuilder
{
    /// <summary>
    /// Message of the steps that need the Entity Framework context (DataBase, DbSet), which is
    /// built only with ENTITYFRAMEWORK.
    /// </summary>
    private const string EntityFrameworkNotAvailable = "The Entity Framework model of the contract database is not available in this build.";

    /// <summary>
    /// Types stored in the database take part in the model.
    /// </summary>
    private static bool IsIncludedTypeInfo(OrmTypeInfo typeInfo)
    {
        return typeInfo.IsPersistent && typeInfo.DatabaseType != null;
    }

    /// <summary>
    /// Types whose database type names its table (TableAttribute) get a table set.
    /// </summary>
    private static bool IsTableTypeInfo(OrmTypeInfo typeInfo)
    {
        return typeInfo.DatabaseType.GetCustomAttribute<TableAttribute>() != null;
    }

    /// <summary>
    /// Types whose assembly the generated model must reference: those of the database types.
    /// </summary>
    private static bool IsReferencedTypeInfo(OrmTypeInfo typeInfo)
    {
        return typeInfo.DatabaseType != null;
    }

    private static bool IsSameField(OrmFieldClass existing, OrmFieldClass fieldClass)
    {
        return existing.OrmTypeDefinition == fieldClass.OrmTypeDefinition && existing.FieldName == fieldClass.FieldName && existing.FieldType == fieldClass.FieldType;
    }

    private static bool IsSameTypeClass(OrmTypeClass existing, TypeDefinitionStrings definition)
    {
        return existing.OrmTypeDefinition == definition.OrmTypeDefinition;
    }
}

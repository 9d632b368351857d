/*
 * Turns offsite custom type, field and relation definitions into one list of ICompileClass
 * descriptions and passes that list to the type generator in a single compile step.
 * CompileAllDefinitions runs the type pass first, then the field pass, then the relation pass, and
 * all three append to the same list. The order matters: field and relation steps look up custom
 * types that the type pass added by OrmTypeName. The type pass can also add a generated key field
 * to the field list, which the field pass then compiles. Any exception stops the remaining steps,
 * including generation, and becomes an error in the returned wrapper.
 */
using galvotor.Library.Assemblies;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.CustomFields;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.CustomFields.Objects;
using galvotor.Library.Orm.CustomFields.Objects.Config;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.Storage;
using IQToolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

internal static class CustomFieldCompiler
{
    /// <summary>
    /// Returns a wrapper that collects error messages from every step; the generated classes
    /// themselves are produced by the generator as a side effect, not returned.
    /// </summary>
    internal static BaseLocalizableResultWrapper CompileAllDefinitions(List<OffSiteCustomTypeDefinition> customtypedefinitions,
        List<OffSiteCustomFieldDefinition> customFieldDefinitions, List<OffSiteCustomRelationDefinition> customRelationDefinitions,
        OrmTypeInfoContainer ormTypeInfos, List<string> usings, string compilationId, IStorage db)
    {
        var returnvalue = new BaseLocalizableResultWrapper();

        try
        {
            var list = new List<ICompileClass>();

            if (customtypedefinitions != null)
            {
                foreach (var customType in customtypedefinitions)
                {
                    // customFieldDefinitions is passed by ref so that a list created here for a
                    // generated key field (when the caller passed null) is the one the field loop
                    // below iterates.
                    CompileTypeDefinition(customType, ref customFieldDefinitions, ormTypeInfos, out var error, ref  list, compilationId, db);
                    if (error != null)
                    {
                        returnvalue.AddErrorMessage(error);
                    }
                }
            }


            if (customFieldDefinitions != null)
            {
                foreach (var customFieldDefinition in customFieldDefinitions)
                {
                    CompileFieldDefinition(customFieldDefinition, ormTypeInfos, out var error, ref list, compilationId);
                    if (error != null)
                    {
                        returnvalue.AddErrorMessage(error);
                    }
                }
            }

            if (customRelationDefinitions != null)
            {
                foreach (var customRelationDefinition in customRelationDefinitions)
                {
                    ApplyCustomRelationDefinition(customRelationDefinition, ormTypeInfos, out var error, ref list, compilationId);
                    if (error != null)
                    {
                        returnvalue.AddErrorMessage(error);
                    }
                }
            }

            // Every description gathered above, from types, fields and relations together, is
            // compiled in this one call. A failure here is reported like any per-item failure.
            galvotor.Library.Orm.CustomFields.TypeGenerator.Generator.CompileClasses(list, ormTypeInfos, usings, compilationId, null, null, false);
        }
        catch (Exception e)
        {
            // Only the exception message is kept, wrapped as a LocalizedString; errors already
            // added by earlier items stay in the wrapper.
            returnvalue.AddErrorMessage(new LocalizedString(e.Message));
        }

        return returnvalue;
    }

    /// <summary>
    /// Adds one OrmTypeClass for the custom type. For table-backed types that still lack a key, it
    /// also creates a Guid key field definition, appends it to the field list and stores it through
    /// db.
    /// </summary>
    internal static void CompileTypeDefinition(OffSiteCustomTypeDefinition customType, ref List<OffSiteCustomFieldDefinition> customFieldDefinitions, OrmTypeInfoContainer maincachemaintainer, out ILocalizedString message, ref 
        List<ICompileClass> compileClasses, string assemblyId, IStorage db)
    {
        OffSiteCustomFieldDefinition customFieldDefinition;
        message = null;

        // An empty or null id falls back to the container's CompilationId, so generated class
        // names always carry some compilation suffix.
        string newassemblyid = assemblyId;
        if (string.IsNullOrEmpty(newassemblyid))
        {
            newassemblyid = maincachemaintainer.CompilationId;
        }
        // For example "A.B.Customer" with id "X1" yields OrmTypeDefinition "global::Customer_X1".
        var persistenttypename = GetClassName(customType.OrmTypeName); ;
        ;

        var ormtype = new OrmTypeClass
        {
            OrmTypeName = customType.OrmTypeName,
            IsPersistent = customType.IsPersistent,
            OrmTypeDefinition = $"global::{persistenttypename}_{newassemblyid}",
            Description = customType.Description,
            DisplayName = customType.DisplayName
        };

        // Only entities get a table name. Non-entities therefore never reach the key generation
        // below, because that block requires a non-empty TableName.
        if (customType.IsEntity) ormtype.TableName = customType.TableName;

        compileClasses.Add(ormtype);

        // A key is generated only when three things hold: the type has a table; no existing type
        // info without an OriginalType maps that table with primary key fields; and no field
        // definition named "Oid" exists for this type.
        if (!string.IsNullOrEmpty(ormtype.TableName) && !(maincachemaintainer.OrmTypeInfos.Where(k => k.OriginalType == null && k.TableName == ormtype.TableName).FirstOrDefault()?.PrimaryKey?.Fields.Any() ?? false)
            && !(customFieldDefinitions?.Where(k => k.OrmTypeName == customType.OrmTypeName).Where(k => k.FieldName == "Oid").Any() ?? false))
        {
            var body = "Oid";
            var i = 1;

            {
                customFieldDefinition = new OffSiteCustomFieldDefinition();

                customFieldDefinition.ContractId = customType.ContractId;
                customFieldDefinition.Description = "Autogeneerated primary key";
                customFieldDefinition.DisplayName = "Oid";
                // Picks a name not yet used by this type's fields by trying "Oid", then "Oid_1",
                // "Oid_2", and so on. The counter only grows while the candidate is taken.
                while (customFieldDefinitions != null && customFieldDefinitions.Where(k => k.OrmTypeName == customType.OrmTypeName).Any(k => k.FieldName == body))
                {
                    body = string.Format("Oid_{0}", i);
                    i++;
                }

                customFieldDefinition.FieldName = body;
                // The field is a Guid that is filled automatically, not entered manually and not
                // user-configurable. These flags are later copied into the OrmFieldClass by
                // GetRequiredOrmField.
                customFieldDefinition.FieldType = FieldTypeEnum.Guid;
                customFieldDefinition.IsChanged = false;
                customFieldDefinition.IsConfigurable = false;
                customFieldDefinition.IsDeleted = false;
                customFieldDefinition.IsFilledWithGuid = true;
                customFieldDefinition.IsManuallyEntered = false;
                customFieldDefinition.IsNonVolatile = false;
                customFieldDefinition.LocalTimeStamp = DateTimeOffset.UtcNow;
                customFieldDefinition.OrmTypeName = customType.OrmTypeName;
                customFieldDefinition.PrimaryKeyColumnOrder = 0;
                if (customFieldDefinitions == null)
                {
                    customFieldDefinitions = new List<OffSiteCustomFieldDefinition>();
                }

                // Appending here makes the field pass in CompileAllDefinitions compile this key
                // field. The insert persists the definition immediately, independent of whether
                // the later generation succeeds.
                customFieldDefinitions.Add(customFieldDefinition);
                db.Session().InsertEntity(customFieldDefinition);
            }
        }
    }

    /// <summary>
    /// Returns the text after the last dot, or the whole string when it contains no dot. A null
    /// name throws when Split is called on it.
    /// </summary>
    internal static string GetClassName(string ormtypename)
    {
        var persistenttypename = ormtypename.Split('.').LastOrDefault();
        if (persistenttypename != null) return persistenttypename;
        throw new Exception("Error on splitting fqn de cvustim ormtype - counld not find any point");
    }

    /// <summary>
    /// Attaches one field to a generated class. Volatile fields go on the intermediate subclass of
    /// the type. Non-volatile fields go on an extension class chain built from the "_change" names.
    /// </summary>
    internal static void CompileFieldDefinition(OffSiteCustomFieldDefinition customFieldDefinition, OrmTypeInfoContainer maincachemaintainer, out ILocalizedString message, ref List<ICompileClass> compileclasses, string assemblyId)
    {
        message = null;
        // Throws when the type name is neither a known ORM type nor a custom type already in the
        // list; CompileAllDefinitions catches that.
        var ormclasses = GetRequiredOrmClasses(maincachemaintainer, customFieldDefinition.OrmTypeName, compileclasses, assemblyId);

        OrmFieldClass ormfield;

        if (customFieldDefinition.IsNonVolatile)
        {
            // The extension class is reused once it exists, so only the first non-volatile field
            // of a type builds the chain below.
            var nonvolatilechild = compileclasses.OfType<OrmTypeClass>().Where(k => k.OrmTypeDefinition == ormclasses.ExtensionClassName).FirstOrDefault();
            if (nonvolatilechild == null)
            {
                //Create new parent, inherinting from existing
                var intermediatechild = compileclasses.OfType<OrmTypeClass>().Where(k => k.OrmTypeDefinition == ormclasses.TypeDefinition).FirstOrDefault();
                if (intermediatechild == null)
                {
                    intermediatechild = new OrmTypeClass();
                    intermediatechild.OrmTypeDefinition = ormclasses.TypeDefinition;
                    intermediatechild.InheritsDefinition = ormclasses.FullyQualifiedName;
                    compileclasses.Add(intermediatechild);
                }

                // The intermediate subclass records which extension class belongs to it.
                intermediatechild.ExtensionClass = ormclasses.ExtensionClassName;

                // The persistent parent extends the original class and gets its own table with a
                // "_nonvol" suffix, e.g. table "Orders" becomes "Orders_nonvol".
                var nonvolatileparent = compileclasses.OfType<OrmTypeClass>().Where(k => k.OrmTypeDefinition == ormclasses.ExtendedFullyQualifiedName).FirstOrDefault();
                if (nonvolatileparent == null)
                {
                    nonvolatileparent = new OrmTypeClass();
                    nonvolatileparent.OrmTypeDefinition = ormclasses.ExtendedFullyQualifiedName;
                    nonvolatileparent.ClassToExtend = ormclasses.FullyQualifiedName;
                    nonvolatileparent.OrmTypeName = customFieldDefinition.OrmTypeName + "_nonvol";
                    nonvolatileparent.TableName = ormclasses.TableName + "_nonvol";
                    nonvolatileparent.IsPersistent = true;
                    compileclasses.Add(nonvolatileparent);
                }

                // The extension class inherits from that parent, and the field is placed on it.
                nonvolatilechild = new OrmTypeClass();
                nonvolatileparent.IsPersistent = true;
                nonvolatilechild.OrmTypeDefinition = ormclasses.ExtensionClassName;
                nonvolatilechild.InheritsDefinition = nonvolatileparent.OrmTypeDefinition;
                compileclasses.Add(nonvolatilechild);
            }

            ormfield = GetRequiredOrmField(customFieldDefinition, nonvolatilechild.OrmTypeDefinition);
        }
        else
        {
            var intermediatechild = GetRequiredOrmClass(compileclasses, ormclasses);
            ormfield = GetRequiredOrmField(customFieldDefinition, intermediatechild.OrmTypeDefinition);
        }


        // Deduplicates on target class plus field name, so a second definition with the same name
        // for the same class adds nothing.
        if (!compileclasses.OfType<OrmFieldClass>().Any(c => c.OrmTypeDefinition == ormfield.OrmTypeDefinition && c.FieldName == ormfield.FieldName))
        {
            compileclasses.Add(ormfield);
        }
    }

    /// <summary>
    /// Get-or-create for the intermediate subclass, keyed by TypeDefinition. The subclass inherits
    /// from the original fully qualified name, so each type gets at most one such class per list.
    /// </summary>
    private static OrmTypeClass GetRequiredOrmClass(List<ICompileClass> compileclasses, CompiledTypeNames ormclasses)
    {
        var ormClass = compileclasses.OfType<OrmTypeClass>().Where(k => k.OrmTypeDefinition == ormclasses.TypeDefinition).FirstOrDefault();
        if (ormClass == null)
        {
            ormClass = new OrmTypeClass();
            ormClass.OrmTypeDefinition = ormclasses.TypeDefinition;
            ormClass.InheritsDefinition = ormclasses.FullyQualifiedName;
            compileclasses.Add(ormClass);
        }

        return ormClass;
    }

    /// <summary>
    /// Adds one OrmRelationClass between two types. The child's intermediate subclass is always
    /// ensured, while the parent's is ensured only when a collection property is requested.
    /// </summary>
    private static void ApplyCustomRelationDefinition(OffSiteCustomRelationDefinition customRelationDefinition, OrmTypeInfoContainer maincachemaintainer, out ILocalizedString message, ref List<ICompileClass> compileclasses, string assemblyId)
    {
        message = null;
        var parentclass = GetRequiredOrmClasses(maincachemaintainer, customRelationDefinition.ParentOrmTypeName, compileclasses, assemblyId); ;
        var childclass = GetRequiredOrmClasses(maincachemaintainer, customRelationDefinition.ChildOrmTypeName, compileclasses, assemblyId); ;
        GetRequiredOrmClass(compileclasses, childclass);
        var relationclass = new OrmRelationClass();
        // The relation names the fully qualified types, not the intermediate subclasses ensured
        // here.
        relationclass.ChildOrmTypeDefinition = childclass.FullyQualifiedName;
        relationclass.NavigationProperty = customRelationDefinition.NavigationProperty;
        relationclass.ParentOrmTypeDefinition = parentclass.FullyQualifiedName;

        if (!string.IsNullOrWhiteSpace(customRelationDefinition.CollectionProperty))
        {
            GetRequiredOrmClass(compileclasses, parentclass);
            relationclass.CollectionProperty = customRelationDefinition.CollectionProperty;
        }

        var fields = new List<OrmRelationFieldClass>();

        // Each parent/child field pair is copied one to one, in the definition's order. A null
        // CustomRelationFields would throw here.
        foreach (var field in customRelationDefinition.CustomRelationFields)
        {
            var fieldclass = new OrmRelationFieldClass();
            fieldclass.ChildFieldName = field.ChildFieldName;
            fieldclass.ParentFieldName = field.ParentFieldName;
            fields.Add(fieldclass);
        }

        relationclass.RelationFields = fields;
        compileclasses.Add(relationclass);
    }

    /// <summary>
    /// Builds a new OrmFieldClass each time; callers decide whether to add it. The field type is
    /// converted from the enum by FieldTypeConverter.
    /// </summary>
    private static OrmFieldClass GetRequiredOrmField(CustomFieldDefinition customFieldDefinition, string ormtypedefinition)
    {
        return new OrmFieldClass
        {
            Description = customFieldDefinition.Description,
            DisplayName = customFieldDefinition.DisplayName,
            OrmTypeDefinition = ormtypedefinition,
            FieldName = customFieldDefinition.FieldName,
            PrimaryKeyColumnOrder = customFieldDefinition.PrimaryKeyColumnOrder,
            FieldType = FieldTypeConverter.GetTypeByFieldTypeEnum(customFieldDefinition.FieldType),
            IsManuallyEntered = customFieldDefinition.IsManuallyEntered,
            IsFilledWithGuid = customFieldDefinition.IsFilledWithGuid
        };
    }

    /// <summary>
    /// Derives every class name needed for one type. An ORM type already known to the container
    /// takes precedence over a custom type in the compile list.
    /// </summary>
    private static CompiledTypeNames GetRequiredOrmClasses(OrmTypeInfoContainer maincachemaintainer, string ormtypename, List<ICompileClass> compileclasses, string assemblyId)
    {
        var returnvalue = new CompiledTypeNames();
        string compilationid = assemblyId;
        if (string.IsNullOrEmpty(compilationid))
        {
            compilationid = maincachemaintainer.CompilationId;
        }

        var ormtypeinfo = maincachemaintainer.GetOrmTypeInfoByOrmTypeName(ormtypename);

        // This finds a custom type added by the type pass, which is why types must be compiled
        // before fields and relations.
        var ormclasses = compileclasses.OfType<OrmTypeClass>().Where(k => k.OrmTypeName == ormtypename).FirstOrDefault();
        if (ormtypeinfo != null)
        {
            // Names come from the original CLR type. The type is moved into namespace
            // "global::<compilationid>", "_change" is appended to the type name, or both are
            // applied.
            returnvalue.TypeDefinition = AssemblyFunctions.GetFullyQualifiedNameWithDifferentNameSpace(ormtypeinfo.OriginalType, "global::" + compilationid);
            returnvalue.FullyQualifiedName = AssemblyFunctions.GetFullyQualifiedName(ormtypeinfo.OriginalType);
            returnvalue.ExtendedFullyQualifiedName = AssemblyFunctions.ExtendFullyQualifiedName(ormtypeinfo.OriginalType, "_change");
            returnvalue.ExtensionClassName = AssemblyFunctions.GetFullyQualifiedNameWithDifferentNameSpaceAndExtendTheType(ormtypeinfo.OriginalType, "global::" + compilationid, "_change");
            returnvalue.TableName = ormtypeinfo.TableName;
            returnvalue.OrmTypeName = ormtypeinfo.OrmTypeName;
        }
        else if (ormclasses != null)
        {
            // For a custom type the generated definition is also treated as the fully qualified
            // base name, so the intermediate subclass inherits from the custom class itself.
            returnvalue.TypeDefinition = ormclasses.OrmTypeDefinition;
            returnvalue.FullyQualifiedName = returnvalue.TypeDefinition;
            returnvalue.ExtendedFullyQualifiedName = AssemblyFunctions.ExtendFullyQualifiedName(returnvalue.FullyQualifiedName, "_change");
            returnvalue.ExtensionClassName = AssemblyFunctions.GetFullyQualifiedNameWithDifferentNameSpaceAndExtendTheType(returnvalue.TypeDefinition, "global::" + compilationid, "_change");
            returnvalue.TableName = ormclasses.TableName;
            returnvalue.OrmTypeName = ormclasses.OrmTypeName;
        }
        else
        {
            // The message is rendered in the fallback language and carried as a plain exception
            // message.
            throw new Exception(LocalizedString.Format(new LocalizedString<LanguageItems>(a => a.HelperApplyCustomFieldErrorNoTypeWithName), ormtypename).GetString(galvotor.Library.Language.LanguageManager.FallbackLanguageCode));
        }

        return returnvalue;
    }

    /// <summary>
    /// Holds the derived names of one type. It is passed from GetRequiredOrmClasses to the field
    /// and relation builders so they agree on class and table names.
    /// </summary>
    private sealed class CompiledTypeNames
    {
        internal string TypeDefinition;
        internal string ExtensionClassName;
        internal string FullyQualifiedName;
        internal string ExtendedFullyQualifiedName;
        internal string TableName;
        internal string OrmTypeName;
    }
}

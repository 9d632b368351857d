/*
 * Turns stored table, property and relation descriptions into compile-class descriptors, compiles
 * them into a new assembly of BaseClass-derived entity types, and hands each generated type back
 * to its DBTable. Both methods name each type after its table plus the compilation id and register
 * every compiled type with the supplied OrmTypeInfoContainer. They then set NewType on every
 * DBTable whose TableName matches the registered type's table name. HandleCompilation works from
 * flat lists joined by ids and also adds link fields and relations, while HandleDBTable reads
 * properties nested in each table and builds no relations.
 */
using galvotor.Library.Assemblies;
using galvotor.Library.Generics;
using galvotor.Library.Orm.CustomFields;
using galvotor.Library.Orm.CustomFields.CompileClasses;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Storage.Sqlite.SelfContained.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Storage.Sqlite.SelfContained.Support
{
    /// <summary>
    /// All work is done in static methods, and the instance constructor does nothing.
    /// </summary>
    public class CompilationHelper
    {
        public CompilationHelper()
        {
        }

        /// <summary>
        /// Properties and relations refer to tables through GalvotorId values, and the returned
        /// assembly is the generator's result after its types have been registered and attached to
        /// the tables.
        /// </summary>
        public static Assembly HandleCompilation(Guid compilationId, OrmTypeInfoContainer ormTypeInfoContainer, List<DBTable> tables, List<DBRelationSet> relationSets, List<DBRelation> relations, List<DBProperty> properties)
        {
            List<ICompileClass> compileClasses = new List<ICompileClass>();
            // For a table named Customer the type definition becomes
            // galvotor.Storage.Sqlite.SelfContained.Entities.Customer_ followed by these 32 hex
            // digits, so a later call with another id yields a different name.
            string compilationIdAsString = compilationId.ToString("N");
            foreach (var dbTable in tables)
            {
                OrmTypeClass ormTypeClass = new OrmTypeClass();
                ormTypeClass.OrmTypeName = dbTable.TableName;
                ormTypeClass.IsPersistent = true;
                // The compilation id (digits only, it is part of the class name) is appended so
                // each compilation produces a distinct type name for the same table.
                ormTypeClass.OrmTypeDefinition = "galvotor.Storage.Sqlite.SelfContained.Entities." + dbTable.TableName + "_" + compilationIdAsString;
                ormTypeClass.Description = dbTable.Description;
                ormTypeClass.DisplayName = dbTable.DisplayName;
                ormTypeClass.TableName = dbTable.TableName;
                // Every generated entity inherits BaseClass, whose GalvotorId property is the
                // parent field named in each relation built below.
                ormTypeClass.InheritsDefinition = AssemblyFunctions.GetFullyQualifiedName(typeof(BaseClass));
                compileClasses.Add(ormTypeClass);

                // Properties are matched to tables by DBTableId; a property whose DBTableId matches no
                // table is ignored.
                foreach (DBProperty dbProperty in properties.Where(me => me.DBTableId == dbTable.GalvotorId))
                {
                    OrmFieldClass fieldClass = new OrmFieldClass();
                    fieldClass.Description = dbProperty.Description;
                    fieldClass.DisplayName = dbProperty.DisplayName;
                    fieldClass.OrmTypeDefinition = ormTypeClass.OrmTypeDefinition;
                    fieldClass.FieldName = dbProperty.PropertyName;
                    fieldClass.PrimaryKeyColumnOrder = dbProperty.PrimaryKeyColumnOrder;
                    // PropertyType holds a fully qualified type name, which is resolved to a
                    // runtime Type here.
                    fieldClass.FieldType = AssemblyFunctions.GetTypeFromFullyQualifiedName(dbProperty.PropertyType);
                    fieldClass.IsManuallyEntered = false;
                    compileClasses.Add(fieldClass);
                }
            }

            // Relations are handled only after every table descriptor exists, because each end's
            // OrmTypeClass is found by name among those already in compileClasses. Both DBTableId
            // and DBRelatedTableId of a relation must match a table in tables.
            foreach (DBRelation dbRelation in relations)
            {
                DBTable dbTable = tables.Where(me => me.GalvotorId == dbRelation.DBTableId).FirstOrDefault();
                DBTable dbTableParent = tables.Where(me => me.GalvotorId == dbRelation.DBRelatedTableId).FirstOrDefault();
                // The lookup compares OrmTypeName, which holds the plain table name, not the
                // generated type definition.
                OrmTypeClass ormTypeClass = compileClasses.OfType<OrmTypeClass>().Where(me => me.OrmTypeName == dbTable.TableName).FirstOrDefault();
                OrmTypeClass ormTypeClassParent = compileClasses.OfType<OrmTypeClass>().Where(me => me.OrmTypeName == dbTableParent.TableName).FirstOrDefault();

                OrmRelationClass ormRelationClass = new OrmRelationClass();
                // The field is added to the list before its OrmTypeDefinition is set; the branch
                // below sets it on this same object, which decides the type that carries the
                // field.
                OrmFieldClass fieldClass = new OrmFieldClass();
                fieldClass.Description = dbRelation.ParentPropertyName;
                fieldClass.DisplayName = dbRelation.ParentPropertyName;
                // The link field is always a string named after the navigation property plus
                // CodeExtension, and it is matched against the parent's GalvotorId.
                fieldClass.FieldName = dbRelation.ParentPropertyName + SelfContainedDataBase.CodeExtension;
                fieldClass.PrimaryKeyColumnOrder = null;
                fieldClass.FieldType = typeof(string);
                fieldClass.IsManuallyEntered = false;
                compileClasses.Add(fieldClass);

                // In a one-to-one relation the table named by DBTableId carries the link field and
                // is the child, pointing at the related table through the navigation property.
                if (dbRelation.IsOneToOne)
                {
                    fieldClass.OrmTypeDefinition = ormTypeClass.OrmTypeDefinition;

                    ormRelationClass.ChildOrmTypeDefinition = ormTypeClass.OrmTypeDefinition;
                    ormRelationClass.NavigationProperty = dbRelation.ParentPropertyName;
                    ormRelationClass.ParentOrmTypeDefinition = ormTypeClassParent.OrmTypeDefinition;
                    ormRelationClass.RelationFields = new List<OrmRelationFieldClass>();
                    ormRelationClass.RelationFields.Add(new OrmRelationFieldClass() { ChildFieldName = dbRelation.ParentPropertyName + SelfContainedDataBase.CodeExtension, ParentFieldName = ReflectionHelper.GetPropertyNameFromExpression<BaseClass>(pe0 => pe0.GalvotorId) });
                }
                else
                {
                    // Otherwise the roles swap: the related table carries the link field and is
                    // the child, and the DBTableId table is the parent. ParentPropertyName then
                    // serves both as the child's navigation property and as the parent's
                    // collection property.
                    fieldClass.OrmTypeDefinition = ormTypeClassParent.OrmTypeDefinition;

                    ormRelationClass.ChildOrmTypeDefinition = ormTypeClassParent.OrmTypeDefinition;
                    ormRelationClass.NavigationProperty = dbRelation.ParentPropertyName;
                    ormRelationClass.ParentOrmTypeDefinition = ormTypeClass.OrmTypeDefinition;
                    ormRelationClass.RelationFields = new List<OrmRelationFieldClass>();
                    ormRelationClass.CollectionProperty = dbRelation.ParentPropertyName;
                    ormRelationClass.RelationFields.Add(new OrmRelationFieldClass() { ChildFieldName = dbRelation.ParentPropertyName + SelfContainedDataBase.CodeExtension, ParentFieldName = ReflectionHelper.GetPropertyNameFromExpression<BaseClass>(pe0 => pe0.GalvotorId) });
                }

                compileClasses.Add(ormRelationClass);
            }

            // Each call passes a new random file name ending in .dll, and the result is used as an
            // assembly whose types are read next.
            var result = galvotor.Library.Orm.CustomFields.TypeGenerator.Generator.CompileClasses(compileClasses, ormTypeInfoContainer, new List<string>(), compilationIdAsString, Guid.NewGuid().ToString() + ".dll", null, false);

            // Registration is forced for each compiled type, and the TableName of the returned
            // type info decides which DBTable entries receive that type as NewType. Tables sharing
            // a name all get the same type, and a type matching no table is registered but
            // attached to nothing.
            foreach (var type in result.GetTypes())
            {
                var ti = ormTypeInfoContainer.ForceRegisterOrmType(type, false);
                foreach (var dbTable in tables.Where(me => me.TableName == ti.TableName))
                {
                    dbTable.NewType = type;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds entity types for tables only: properties come from each table's own DBProperties,
        /// a null list is skipped, and no link fields or relations are generated. Results are
        /// attached to the tables in the same way as in HandleCompilation.
        /// </summary>
        public static void HandleDBTable(List<DBTable> tables, Guid compilationId, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            try
            {
                List<ICompileClass> compileClasses = new List<ICompileClass>();
                string compilationIdAsString = compilationId.ToString("N");
                foreach (var dbTable in tables)
                {
                    OrmTypeClass ormTypeClass = new OrmTypeClass();
                    ormTypeClass.OrmTypeName = dbTable.TableName;
                    ormTypeClass.IsPersistent = true;
                    ormTypeClass.OrmTypeDefinition = "galvotor.Storage.Sqlite.SelfContained.Entities." + dbTable.TableName + "_" + compilationIdAsString;
                    ormTypeClass.Description = dbTable.Description;
                    ormTypeClass.DisplayName = dbTable.DisplayName;
                    ormTypeClass.TableName = dbTable.TableName;
                    ormTypeClass.InheritsDefinition = AssemblyFunctions.GetFullyQualifiedName(typeof(BaseClass));
                    compileClasses.Add(ormTypeClass);

                    if (dbTable.DBProperties != null)
                    {
                        foreach (DBProperty dbProperty in dbTable.DBProperties)
                        {
                            OrmFieldClass fieldClass = new OrmFieldClass();
                            fieldClass.Description = dbProperty.Description;
                            fieldClass.DisplayName = dbProperty.DisplayName;
                            fieldClass.OrmTypeDefinition = ormTypeClass.OrmTypeDefinition;
                            fieldClass.FieldName = dbProperty.PropertyName;
                            fieldClass.PrimaryKeyColumnOrder = dbProperty.PrimaryKeyColumnOrder;
                            fieldClass.FieldType = AssemblyFunctions.GetTypeFromFullyQualifiedName(dbProperty.PropertyType);
                            fieldClass.IsManuallyEntered = false;
                            // The check covers field names on the same type only, so a name
                            // repeated within one table is added once.
                            if (!compileClasses.OfType<OrmFieldClass>().Any(me => me.FieldName == fieldClass.FieldName && me.OrmTypeDefinition == fieldClass.OrmTypeDefinition))
                            {
                                compileClasses.Add(fieldClass);
                            }
                        }
                    }
                }

                // Unlike HandleCompilation, the file name argument is null and the last argument
                // is true.
                var result = galvotor.Library.Orm.CustomFields.TypeGenerator.Generator.CompileClasses(compileClasses, ormTypeInfoContainer, new List<string>(), compilationIdAsString, null, null, true);

                foreach (var type in result.GetTypes())
                {
                    var ti = ormTypeInfoContainer.ForceRegisterOrmType(type, false);
                    foreach (var dbTable in tables.Where(me => me.TableName == ti.TableName))
                    {
                        dbTable.NewType = type;
                    }
                }
            }
            catch
            {
                // The exception is rethrown unchanged, which keeps its original stack trace.
                throw;
            }
        }
    }
}

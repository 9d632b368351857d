using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using AutoMapper;
using galvotor.Library.Assemblies;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Storage.Sqlite.SelfContained.Entities;
using galvotor.Storage.Sqlite.SelfContained.Helpers;
using galvotor.Storage.Sqlite.SelfContained.Support;
using IQToolkit;

#pragma warning disable SA1600 // Elements should be documented
namespace galvotor.Storage.Sqlite.SelfContained
{
	/// <summary>
	/// Represents an self contained database with self contained code, entity to be loaded and utility functions.
	/// </summary>
	public class SelfContainedDataBase
	{
		/// <summary>
		/// The code compilation excention: ends the name of a generated property (and column) that
		/// holds the id of a related row, e.g. AddressInvoice_SelfContained, so it must be part of
		/// an identifier.
		/// </summary>
		public static string CodeExtension = "_SelfContained";
		private List<RelationSetRegistration> relationSetRegistrations;
		private List<DBTable> currentTables;
		private List<DBRelationSetRelation> currentRelationSetRelations;
		private List<DBRelationSet> currentRelationSets;
		private List<DBRelation> currentRelations;
		private List<DBProperty> currentProperties;
		private OrmTypeInfoContainer internalOrmTypeInfoContainer;
		private IMapper insertMapper;

		private static MethodInfo generateContextTypeDescriptionMethod;
		private DirectoryInfo directoryInfo;

		/// <summary>
		/// The database file to use
		/// </summary>
		public FileInfo DatabaseFile;

		private bool isInitialized;
		private bool registerAllVersusSingleMainTable;
		private OrmTypeInfoContainer externalOrmTypeInfoContainer;
		private Database database;
		private bool isNewlyCreated;

		/// <summary>
		/// Built once per instance from the attribute-derived table and column names of the
		/// metadata entities, so renaming one of those properties or tables changes the creation
		/// script with it.
		/// </summary>
		private string initializeTablesText = string.Format(string.Concat(new string[]
		{
			"",
			EntityAttributeHelper.GetTableName<DBVersion>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBVersion>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBVersion>(a => a.Version),
			"",
			EntityAttributeHelper.GetTableName<DBTable>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBTable>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBTable>(a => a.TableName),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBTable>(a => a.OriginalTypeDescriptor),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBTable>(a => a.IsMainTable),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBTable>(a => a.Description),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBTable>(a => a.DisplayName),
			"",
			EntityAttributeHelper.GetTableName<DBProperty>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.PropertyName),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.PropertyType),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.DBTableId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.IsOneToOne),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.PrimaryKeyColumnOrder),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.Description),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBProperty>(a => a.DisplayName),
			"",
			EntityAttributeHelper.GetTableName<DBRelation>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.ParentPropertyName),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.OriginalTypeDescriptor),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.IsOneToOne),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.IsNullable),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.DBTableId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.DBRelatedTableId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.Description),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.DisplayName),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.DBRelationSetId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.OwnsRelationShip),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelation>(a => a.RelationSetRelationId),
			"",
			EntityAttributeHelper.GetTableName<DBRelationSet>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSet>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSet>(a => a.DBTableId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSet>(a => a.Name),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSet>(a => a.OriginalTypeDescriptor),
			"",
			EntityAttributeHelper.GetTableName<DBRelationSetRelation>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSetRelation>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSetRelation>(a => a.DBTableId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSetRelation>(a => a.Name),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSetRelation>(a => a.OriginalTypeDescriptor),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBRelationSetRelation>(a => a.DBRelationSetId),
			"",
			EntityAttributeHelper.GetTableName<DBKeyValuePair>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBKeyValuePair>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBKeyValuePair>(a => a.Value),
			"",
			EntityAttributeHelper.GetTableName<DBVersion>(),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBVersion>(a => a.GalvotorId),
			"",
			ReflectionHelper.GetPropertyNameFromExpression<DBVersion>(a => a.Version),
			""
		}));

		/// <summary>
		/// With createNewFile false the file is opened and its metadata loaded here, so relation
		/// sets registered after construction are not written by this call. With createNewFile true
		/// the caller registers first and then calls Init().
		/// </summary>
		public SelfContainedDataBase(OrmTypeInfoContainer externalOrmTypeInfoContainer, bool registerAllVersusSingleMainTable, FileInfo file, bool createNewFile)
		{
			this.RegisterAllVersusSingleMainTable = registerAllVersusSingleMainTable;
			this.ExternalOrmTypeInfoContainer = externalOrmTypeInfoContainer;
			this.DatabaseFile = file;
			// Init(file) must run before PopulateRelationSets, because the latter uses the
			// Database and the isNewlyCreated flag that Init(file) sets.
			if (!createNewFile)
			{
				this.Init(file);
				this.PopulateRelationSets();
			}
		}

		public List<RelationSetRegistration> RelationSetRegistrations
		{
			get
			{
				return this.relationSetRegistrations ?? (this.relationSetRegistrations = new List<RelationSetRegistration>());
			}

			set
			{
				this.relationSetRegistrations = value;
			}
		}

		/// <summary>
		/// Gets or sets the current tables.
		/// </summary>
		public List<DBTable> CurrentTables
		{
			get
			{
				return this.currentTables ?? (this.currentTables = new List<DBTable>());
			}

			set
			{
				this.currentTables = value;
			}
		}

		/// <summary>
		/// Gets or sets the current relation set relations.
		/// </summary>
		public List<DBRelationSetRelation> CurrentRelationSetRelations
		{
			get
			{
				return this.currentRelationSetRelations ?? (this.currentRelationSetRelations = new List<DBRelationSetRelation>());
			}

			set
			{
				this.currentRelationSetRelations = value;
			}
		}

		/// <summary>
		/// Gets or sets the current relation sets.
		/// </summary>
		public List<DBRelationSet> CurrentRelationSets
		{
			get
			{
				return this.currentRelationSets ?? (this.currentRelationSets = new List<DBRelationSet>());
			}

			set
			{
				this.currentRelationSets = value;
			}
		}

		/// <summary>
		/// Gets or sets the current relations.
		/// </summary>
		public List<DBRelation> CurrentRelations
		{
			get
			{
				return this.currentRelations ?? (this.currentRelations = new List<DBRelation>());
			}

			set
			{
				this.currentRelations = value;
			}
		}

		/// <summary>
		/// Gets or sets the current properties.
		/// </summary>
		public List<DBProperty> CurrentProperties
		{
			get
			{
				return this.currentProperties ?? (this.currentProperties = new List<DBProperty>());
			}

			set
			{
				this.currentProperties = value;
			}
		}

		/// <summary>
		/// Gets or sets the internal orm type information container.
		/// </summary>
		public OrmTypeInfoContainer InternalOrmTypeInfoContainer
		{
			get
			{
				return this.internalOrmTypeInfoContainer ?? (this.internalOrmTypeInfoContainer = new OrmTypeInfoContainer());
			}

			set
			{
				this.internalOrmTypeInfoContainer = value;
			}
		}

		public RelationSetRegistration<T> RegisterRelationSet<T>(bool isMain, params Expression<Func<T, object>>[] propertiesToIncludeExpressions)
			where T : class
		{
			var newRelationSetRegistration = new RelationSetRegistration<T>(this);
			newRelationSetRegistration.OriginalType = typeof(T);
			if (this.RegisterAllVersusSingleMainTable)
			{
				if (isMain)
				{
					// The single-main check runs only when RegisterAllVersusSingleMainTable is
					// true. Registering the same type as main again is allowed, because only other
					// types count.
					if (this.RelationSetRegistrations.Where(a => a.OriginalType != newRelationSetRegistration.OriginalType && a.IsMain).Any())
					{
						throw new Exception("There can only be a single main type");
					}
				}
			}

			newRelationSetRegistration.IsMain = isMain;
			// The registration is new, so this lookup only finds chains its own constructor may
			// have added. Otherwise an entry for T is created to hold the included property paths.
			var propertyChains = newRelationSetRegistration.TypeBasedPropertyChains.Where(a => a.OriginalType == newRelationSetRegistration.OriginalType).FirstOrDefault();

			if (propertyChains == null)
			{
				propertyChains = new RelationSetTypePropertyChains();
				propertyChains.OriginalType = typeof(T);
				newRelationSetRegistration.TypeBasedPropertyChains.Add(propertyChains);
			}

			foreach (var item in propertiesToIncludeExpressions)
			{
				// Each expression such as a => a.Customer.Address is turned into a path and then
				// into one PropertyInfo per step. That gives a chain of two for this example.
				var exp = ReflectionHelper.GetPropertyNameWithPath(item);
				var chain = ReflectionHelper.GetPropertyInfosFromPath(newRelationSetRegistration.OriginalType, exp);
				propertyChains.ListOfOwnedPropertyChain.Add(chain);
			}

			this.RelationSetRegistrations.Add(newRelationSetRegistration);
			return newRelationSetRegistration;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is initialized.
		/// </summary>
		public bool IsInitialized
		{
			get { return this.isInitialized; }
			set { this.isInitialized = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether all types may be registered as main tables instead of a single one.
		/// </summary>
		public bool RegisterAllVersusSingleMainTable
		{
			get { return this.registerAllVersusSingleMainTable; }
			set { this.registerAllVersusSingleMainTable = value; }
		}

		/// <summary>
		/// Gets or sets custom type information. If virtual types are not used, you need to provide additional or custom types in this container or when constructing the type info container yourself.
		/// </summary>
		public OrmTypeInfoContainer ExternalOrmTypeInfoContainer
		{
			get { return this.externalOrmTypeInfoContainer; }
			set { this.externalOrmTypeInfoContainer = value; }
		}

		/// <summary>
		/// Gets or sets the database for this instance.
		/// </summary>
		public Database Database
		{
			get { return this.database; }
			set { this.database = value; }
		}

		/// <summary>
		/// Runs at most once, since Init(file) sets isInitialized. A second call after construction
		/// with createNewFile false does nothing.
		/// </summary>
		public void Init()
		{
			if (!this.IsInitialized)
			{
				this.Init(this.DatabaseFile);
				this.PopulateRelationSets();
			}
		}

		private void PopulateRelationSets()
		{
			// DBRelationSets
			if (this.isNewlyCreated)
			{
				foreach (var relationSetRegistration in this.RelationSetRegistrations)
				{
					var relationSet = this.GenerateContextRelationSet(relationSetRegistration);
					var mainType = this.GenerateContextTable(relationSetRegistration.OriginalType, relationSetRegistration.IsMain);

					// iterate all value chains
					foreach (var relationItem in relationSetRegistration.TypeBasedPropertyChains)
					{
						// get table for relationset
						var typeContext = this.GenerateContextTable(relationItem.OriginalType, false);

						// Chains for a type other than the registration's own type, and with a
						// name, get a connecting DBRelation and a relation set relation. Chains
						// for the root type attach directly to the main table.
						if (relationItem.OriginalType != relationSetRegistration.OriginalType && !string.IsNullOrEmpty(relationItem.Name))
						{
							var relationSetRelation = this.GenerateContextRelationSetRelation(relationSet, relationItem);

							var relatedType = this.GenerateContextTable(relationItem.OriginalType, false);

							var attrib = new DBRelation();
							attrib.GalvotorId = relationItem.Id;
							attrib.Description = relationItem.Name;
							attrib.DisplayName = relationItem.Name;
							attrib.IsOneToOne = relationItem.IsOneToOne;
							attrib.OriginalTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(relationItem.OriginalType);
							// Connecting relations are not owned (OwnsRelationShip false).
							// Relations built from property paths in AddContextRelations are
							// owned.
							attrib.OwnsRelationShip = false;
							if (!string.IsNullOrEmpty(relationItem.Name))
							{
								attrib.ParentPropertyName = "Relation found from:" + relationSetRegistration.OriginalType.Name + ":to" + relationItem.OriginalType.Name + ":to" + relationItem.Name;
							}
							else
							{
								attrib.ParentPropertyName = "Relation found from:" + relationSetRegistration.OriginalType.Name + ":to" + relationItem.OriginalType.Name;
							}

							attrib.DBRelationSetId = relationSet?.GalvotorId;
							attrib.DBTableId = mainType.GalvotorId;
							attrib.DBRelatedTableId = relatedType.GalvotorId;
							attrib.RelationSetRelationId = relationSetRelation?.GalvotorId;
							this.CurrentRelations.Add(attrib);
							this.AddContextRelations(mainType, typeContext, relationSet, relationItem.ListOfOwnedPropertyChain, relationSetRelation);
						}
						else
						{
							this.AddContextRelations(mainType, typeContext, relationSet, relationItem.ListOfOwnedPropertyChain, null);
						}
					}
				}

				foreach (var typeContext in this.CurrentTables)
				{
					Type typeToRegister = typeContext.OriginalType;

					if (this.ExternalOrmTypeInfoContainer != null)
					{
						var ormTypeInfo = this.ExternalOrmTypeInfoContainer.TryGetAndRegisterOrmType(typeToRegister);
						if (ormTypeInfo != null)
						{
							typeToRegister = ormTypeInfo.ActualType;
						}
					}

					foreach (var item in typeToRegister.GetProperties())
					{
						// Only strings and non-enumerable value types become DBProperty
						// columns. Classes and collections are left to the relations built
						// from property chains.
						if (typeof(string).IsAssignableFrom(item.PropertyType) || (!typeof(IEnumerable).IsAssignableFrom(item.PropertyType) && !item.PropertyType.IsClass))
						{
							var typeInfo = ReflectionHelper.GetSingleTypeDescription(item);
							var attrib = new DBProperty();
							attrib.DBTableId = typeContext.GalvotorId;
							attrib.PropertyType = AssemblyFunctions.GetFullyQualifiedName(item.PropertyType);
							attrib.IsOneToOne = typeInfo.IsOneToOne;
							attrib.DBTableId = typeContext.GalvotorId;
							attrib.PropertyName = item.Name;
							attrib.Description = (item.GetCustomAttributes(typeof(LanguageDescriptionAttribute), true)?.FirstOrDefault() as LanguageDescriptionAttribute)?.DefaultText;
							attrib.DisplayName = (item.GetCustomAttributes(typeof(LanguageDisplayNameAttribute), true)?.FirstOrDefault() as LanguageDisplayNameAttribute)?.DefaultText;
							this.CurrentProperties.Add(attrib);
						}
					}
				}

				// Tables are inserted first, then sets, set relations, relations and
				// properties, matching the order in which later rows refer to earlier ones by
				// GalvotorId.
				this.Database.Session().InsertEntities(this.CurrentTables);
				this.Database.Session().InsertEntities(this.CurrentRelationSets);
				this.Database.Session().InsertEntities(this.CurrentRelationSetRelations);
				this.Database.Session().InsertEntities(this.CurrentRelations);
				this.Database.Session().InsertEntities(this.CurrentProperties);
			}

			// The in-memory lists are replaced by what the file holds. OriginalType is not among
			// the stored columns, so it must be rebuilt below.
			this.CurrentTables = this.Database.Session().GetEntities<DBTable>().ToList();
			this.CurrentRelationSets = this.Database.Session().GetEntities<DBRelationSet>().ToList();
			this.CurrentRelations = this.Database.Session().GetEntities<DBRelation>().ToList();
			this.CurrentRelationSetRelations = this.Database.Session().GetEntities<DBRelationSetRelation>().ToList();
			this.CurrentProperties = this.Database.Session().GetEntities<DBProperty>().ToList();

			// remap OrmType from descriptor
			foreach (var item in this.CurrentTables)
			{
				// A descriptor whose type can no longer be resolved is skipped silently, which
				// leaves OriginalType unset for that table.
				try
				{
					item.OriginalType = AssemblyFunctions.GetTypeFromFullyQualifiedName(item.OriginalTypeDescriptor);
					if (this.ExternalOrmTypeInfoContainer != null)
					{
						item.OriginalType = this.ExternalOrmTypeInfoContainer.GetActualType(item.OriginalType);
					}
				}
				catch
				{
				}
			}

			// remap OrmTypeInformation from descriptor
			this.CurrentRelations.ForEach(this.HandleRelation);
			this.CurrentRelationSets.ForEach(this.HandleRelationSet);
			this.CurrentRelationSetRelations.ForEach(this.HandleRelationSetRelation);

			// Compiled under a fresh Guid on every load, so each run gets its own generated
			// assembly built from the stored metadata.
			var generatedAssembly = CompilationHelper.HandleCompilation(Guid.NewGuid(), this.InternalOrmTypeInfoContainer, this.CurrentTables, this.CurrentRelationSets, this.CurrentRelations, this.CurrentProperties);

			// load it
			foreach (var typeToRegister in generatedAssembly.GetTypes())
			{
				this.InternalOrmTypeInfoContainer.RegisterDatabaseTypes(typeToRegister);
			}

#if ENTITYFRAMEWORK
			// The combined assembly adds this library's own assembly to the generated one. Every
			// type in it is then bound to the database below.
			var combinedAssembly = EntityAssemblyBuilder.CompileEntityAssembly(this.InternalOrmTypeInfoContainer, new List<string>(), null, new List<Assembly>()
			{
				generatedAssembly,
				typeof(SelfContainedDataBase).Assembly
			});

			// The database is recreated with the container that now also holds the generated
			// types. Sessions opened before this point use the earlier instance.
			this.Database = new Database(this.InternalOrmTypeInfoContainer, this.DatabaseFile.FullName, false);

			foreach (var item in combinedAssembly.GetTypes())
			{
				this.Database.SetEntityDatabase(item);
			}
#endif

			// All tables are created in one transaction. An existing table is not recreated,
			// because CreateTable is passed false.
			this.Database.Session().BeginTransaction();
			foreach (var typeContext in this.CurrentTables)
			{
				// Every loaded table must have a registered type with the same table name, the type
				// compiled for it. NewType set here is what later decides which tables get mappings.
				var findType = this.InternalOrmTypeInfoContainer.OrmTypeInfos.Where(a => a.TableName == typeContext.TableName).FirstOrDefault();
				typeContext.NewType = findType.ActualType;
				this.Database.CreateTable(findType, false);
			}

			this.Database.Session().CommitTransaction();
		}

		private DBRelationSet GenerateContextRelationSet(RelationSetRegistration relationSetRegistration)
		{
			// Relation sets are unique per original type, so a second registration of the same
			// type reuses the first set and its Id.
			var context = this.CurrentRelationSets.Where(a => a.OriginalType == relationSetRegistration.OriginalType).FirstOrDefault();
			if (context == null)
			{
				context = new DBRelationSet();
				context.GalvotorId = relationSetRegistration.Id;
				context.OriginalTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(relationSetRegistration.OriginalType);
				context.DBTableId = this.GenerateContextTable(relationSetRegistration.OriginalType, relationSetRegistration.IsMain).GalvotorId;
				context.Name = relationSetRegistration.OriginalType.Name;
				this.CurrentRelationSets.Add(context);
			}

			return context;
		}

		private DBTable GenerateContextTable(Type type, bool isMain)
		{
			var context = this.CurrentTables.Where(a => a.OriginalType == type).FirstOrDefault();
			if (context == null)
			{
				context = new DBTable();
				context.OriginalType = type;
				context.OriginalTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(type);
				// The name is "TD_" + the type name + "_" + a Guid without hyphens, which is 32
				// hex characters, for example "TD_Customer_" followed by 32 hex characters. Two
				// types with the same short name therefore never share a table.
				context.TableName = "TD_" + AssemblyFunctions.GetTypeNameFromFullyQualifiedName(context.OriginalTypeDescriptor) + "_" + Guid.NewGuid().ToString().Replace("-", string.Empty);
				context.DBProperties = new List<DBProperty>();
				context.DBRelations = new List<DBRelation>();
				context.Description = (type?.GetCustomAttributes(typeof(LanguageDescriptionAttribute), true)?.FirstOrDefault() as LanguageDescriptionAttribute)?.DefaultText;
				context.DisplayName = (type?.GetCustomAttributes(typeof(LanguageDisplayNameAttribute), true)?.FirstOrDefault() as LanguageDisplayNameAttribute)?.DefaultText;

				this.CurrentTables.Add(context);
			}

			// IsMainTable is only ever raised to true here and never cleared. A table counts as
			// main once any registration marks it so.
			if (isMain)
			{
				if (!context.IsMainTable)
				{
					context.IsMainTable = isMain;
				}
			}

			return context;
		}

		private DBRelationSetRelation GenerateContextRelationSetRelation(DBRelationSet relationSet, RelationSetTypePropertyChains attributeReferenceValueChain)
		{
			string originalTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(attributeReferenceValueChain.OriginalType);
			// A relation set relation is identified by its set, its name and its type descriptor
			// together. The same name for another type gives a separate row.
			var context = this.CurrentRelationSetRelations.Where(a => a.DBRelationSetId == relationSet.GalvotorId && a.Name == attributeReferenceValueChain.Name && a.OriginalTypeDescriptor == originalTypeDescriptor).FirstOrDefault();
			if (context == null)
			{
				context = new DBRelationSetRelation();
				context.OriginalTypeDescriptor = originalTypeDescriptor;
				context.DBTableId = this.GenerateContextTable(attributeReferenceValueChain.OriginalType, false).GalvotorId;
				context.Name = attributeReferenceValueChain.Name;
				context.DBRelationSetId = relationSet.GalvotorId;
				this.CurrentRelationSetRelations.Add(context);
			}

			return context;
		}

		/// <summary>
		/// Each chain starts at parentTypeContext. Every step's target table then becomes the
		/// parent of the next step, so Order.Customer.Address gives Order-&gt;Customer and
		/// Customer-&gt;Address.
		/// </summary>
		private void AddContextRelations(DBTable parentMainTypeContext, DBTable parentTypeContext, DBRelationSet relationSet, List<List<ReflectionHelper.PropertyInfoWithPath>> valueChainList, DBRelationSetRelation relationSetRelation)
		{
			foreach (var chain in valueChainList)
			{
				var typeContext = parentTypeContext;
				foreach (var entNode in chain)
				{
					var typeDesc = ReflectionHelper.GetSingleTypeDescription(entNode.PropertyInfo);
					var typeContextFound = this.GenerateContextTable(typeDesc.Type, false);
					var currentTypeContext = typeContext;

					// Relations are deduplicated by property name, relation set and related table.
					// The same path shared by two chains in one set adds only one relation.
					var relationAttribute = this.CurrentRelations.Where(a => a.ParentPropertyName == entNode.PropertyInfo.Name && a.DBRelationSetId == relationSet?.GalvotorId && a.DBRelatedTableId == typeContextFound.GalvotorId).FirstOrDefault();
					if (relationAttribute == null)
					{
						relationAttribute = new DBRelation();
						relationAttribute.Description = (entNode.PropertyInfo.GetCustomAttributes(typeof(LanguageDescriptionAttribute), true)?.FirstOrDefault() as LanguageDescriptionAttribute)?.DefaultText;
						relationAttribute.DisplayName = (entNode.PropertyInfo.GetCustomAttributes(typeof(LanguageDisplayNameAttribute), true)?.FirstOrDefault() as LanguageDisplayNameAttribute)?.DefaultText;
						relationAttribute.IsOneToOne = typeDesc.IsOneToOne;
						relationAttribute.OriginalTypeDescriptor = typeDesc.TypeDescriptor;
						relationAttribute.OwnsRelationShip = true;
						relationAttribute.ParentPropertyName = entNode.PropertyInfo.Name;
						relationAttribute.DBRelationSetId = relationSet?.GalvotorId;
						relationAttribute.DBTableId = currentTypeContext.GalvotorId;
						relationAttribute.DBRelatedTableId = typeContextFound.GalvotorId;
						relationAttribute.RelationSetRelationId = relationSetRelation?.GalvotorId;
						this.CurrentRelations.Add(relationAttribute);
					}

					typeContext = typeContextFound;
				}
			}
		}

		/// <summary>
		/// Generices an item handler.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public RelationSetManager<T> GetItemHandler<T>()
		{
			return new RelationSetManager<T>(this);
		}

		/// <summary>
		/// Gets a mapper for inserting
		/// </summary>
		public IMapper InsertMapper
		{
			get
			{
				if (this.insertMapper == null)
				{
					var configuration = new MapperConfiguration(this.GenerateMappings);
					this.insertMapper = configuration.CreateMapper();
				}

				return this.insertMapper;
			}
		}

		private void GenerateMappings(IMapperConfigurationExpression config)
		{
			// Only tables that received a generated NewType and whose original type still resolves
			// are mapped, so the mapper must not be built before PopulateRelationSets has run. It
			// is cached after its first use.
			var items = this.CurrentTables.Where(a => a.NewType != null && a.OriginalType != null);
			foreach (var item in items)
			{
				// Maps are created in both directions, so objects can be converted to generated
				// types for storing and back for reading.
				GetGenericCreateMapping().MakeGenericMethod(item.OriginalType, item.NewType).Invoke(this, new object[] { config });
				GetGenericCreateMapping().MakeGenericMethod(item.NewType, item.OriginalType).Invoke(this, new object[] { config });
			}
		}

		private static MethodInfo GetGenericCreateMapping()
		{
			if (generateContextTypeDescriptionMethod == null)
			{
				// Takes the first private generic instance method. That is meant to be
				// CreateMapping, so adding another private generic instance method can change
				// which one is found.
				generateContextTypeDescriptionMethod = typeof(SelfContainedDataBase).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(a => a.IsGenericMethodDefinition).FirstOrDefault();
			}

			return generateContextTypeDescriptionMethod;
		}

		private void CreateMapping<TSource, TDestination>(IMapperConfigurationExpression config)
		{
			config.CreateMap<TSource, TDestination>().ForAllMembers(a => this.CreateMember<TSource, TDestination>(a));
		}

		private static Type stringType = typeof(string);

		/// <summary>
		/// Only string and value-type members are mapped, and only when both types have a property
		/// of that name with the same type. All other members are ignored, so relations are not
		/// copied by the mapper.
		/// </summary>
		private void CreateMember<TSource, TDestination>(IMemberConfigurationExpression<TSource, TDestination, object> item)
		{
			try
			{
				Type type = (item.DestinationMember as PropertyInfo).PropertyType;
				if (type == stringType || (!type.IsClass && !typeof(IEnumerable).IsAssignableFrom(type)))
				{
					var sourceExists = typeof(TSource).GetProperty(item.DestinationMember.Name);
					var destinationExists = typeof(TDestination).GetProperty(item.DestinationMember.Name);
					if (sourceExists != null && destinationExists != null)
					{
						if (sourceExists.PropertyType == destinationExists.PropertyType)
						{
							item.MapFrom(item.DestinationMember.Name);
							return;
						}
					}
				}

				// Default, no type or member was found, ignore
				item.Ignore();
			}
			catch
			{
				throw;
			}
		}

		private static MethodInfo generateContextMethod;

		/// <summary>
		/// Gets the queryable
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public IQueryable GetIQueryable(Type type, List<string> filters = null)
		{
			var methodInfo = GetIQueryableContextMethod();
			// A generic call is made through reflection so that a run-time Type can be queried. It
			// throws if type breaks the generic method's constraints.
			return (IQueryable)methodInfo.MakeGenericMethod(type).Invoke(this, new object[] { filters });
		}

		/// <summary>
		/// Gets the queryable
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public IQueryable<T> GetIQueryable<T>(List<string> filters = null)
		{
			var policy = new OrmTypeEntityPolicy(this.InternalOrmTypeInfoContainer);
			var mapping = new OrmTypeInfoMapping(this.InternalOrmTypeInfoContainer);
			// The session uses a mapping and policy built from the internal container, so queries
			// resolve to the generated tables rather than the original types.
			return this.Database.Session(mapping, policy).GetEntities<T>(filters);
		}

		/// <summary>
		/// Represents the actual initialiation
		/// </summary>
		/// <param name="file"></param>
		private void Init(FileInfo file)
		{
			this.isInitialized = true;
			this.directoryInfo = file.Directory;
			// The folder is created if it is missing, so a new file can be written into a
			// directory that does not exist yet.
			if (!Directory.Exists(this.directoryInfo.FullName))
			{
				Directory.CreateDirectory(this.directoryInfo.FullName);
			}

			this.InternalOrmTypeInfoContainer = new OrmTypeInfoContainer();
			// Only types marked with EntityAttribute from the self-contained assembly are
			// registered, forced, before the database is opened on them.
			// The parts are built into one library, so the self-contained entities are the ones
			// in the namespace of DBTable.
			foreach (var x in new[]
			{
				SelfContainedData.GetSelfContainedAssembly()
			}.SelectMany(a => a.GetTypes()).Where(a => a.Namespace == typeof(DBTable).Namespace))
			{
				if (Attribute.GetCustomAttribute(x, typeof(EntityAttribute), true) != null)
				{
					this.InternalOrmTypeInfoContainer.ForceRegisterOrmType(x);
				}
			}

			this.DatabaseFile = file;
			this.database = new Database(this.InternalOrmTypeInfoContainer, this.DatabaseFile.FullName, false);

			// The version table counts as missing if reading it fails or if it has no row. In
			// either case the tables are created and the file is treated as new.
			if (!this.DBVersionTableExists())
			{
				this.InitializeTables();
				this.isNewlyCreated = true;
			}

			this.CheckDatabaseVersion();

			// The stored flag keeps "all types as main" once it has been true. A stored true
			// overrides a caller's false, a caller's true upgrades a stored false, and an
			// unreadable value counts as false.
			var table = this.Database.Session().GetTable<DBKeyValuePair>().Where(a => a.GalvotorId == "").FirstOrDefault();
			if (table == null)
			{
				table = new DBKeyValuePair();
				table.GalvotorId = "";
				table.Value = this.registerAllVersusSingleMainTable.ToString();
				this.Database.Session().GetTable<DBKeyValuePair>().InsertOrUpdate(table);
			}
			else
			{
				bool value;
				try
				{
					value = Convert.ToBoolean(table.Value);
				}
				catch
				{
					value = false;
				}

				if (this.RegisterAllVersusSingleMainTable != value)
				{
					if (this.registerAllVersusSingleMainTable)
					{
						// new registration is for all, save it
						table.Value = this.registerAllVersusSingleMainTable.ToString();
						this.Database.Session().UpdateEntity(table);
					}
					else
					{
						// change it to what was used before
						this.registerAllVersusSingleMainTable = value;
					}
				}
			}

			// map types back after all
			foreach (var type in this.InternalOrmTypeInfoContainer.OrmTypeInfos)
			{
				// Uses the generated type when one exists and falls back to the original type
				// otherwise.
				this.InternalOrmTypeInfoContainer.RegisterDatabaseTypes(type.ActualType ?? type.OriginalType);
			}

#if ENTITYFRAMEWORK
			this.Database.SetEntityDatabase(typeof(EntityDbContext));
#endif
		}

		/// <summary>
		/// Any exception, including a missing table, is reported as false rather than thrown.
		/// </summary>
		private bool DBVersionTableExists()
		{
			try
			{
				using (IDataReader reader = this.Database.ReadTable(EntityAttributeHelper.GetTableName<DBVersion>(), 1, 0))
				{
					return reader.Read();
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Errors are swallowed, so a failed creation shows up only when the tables are later read.
		/// The SQL parts of initializeTablesText are blank in this copy, so the tables are created
		/// from the metadata entities, and the version row is written as version 0.
		/// </summary>
		private void InitializeTables()
		{
			try
			{
				foreach (var ormTypeInfo in this.InternalOrmTypeInfoContainer.OrmTypeInfos.ToList())
				{
					this.Database.CreateTable(ormTypeInfo, true);
				}

				this.Database.Session().StoreEntity(new DBVersion() { GalvotorId = "", Version = 0 });
			}
			catch (Exception)
			{
			}
		}

		private void CheckDatabaseVersion()
		{
			DBVersion version = null;
			// If the read throws, the tables are created once and the read is repeated. That
			// second attempt is not guarded.
			try
			{
				version = this.Database.Session().GetTable<DBVersion>().Where(a => a.GalvotorId == "").FirstOrDefault();
			}
			catch
			{
				if (version == null)
				{
					this.InitializeTables();
					version = this.Database.Session().GetTable<DBVersion>().Where(a => a.GalvotorId == "").FirstOrDefault();
				}
			}

			// A missing version row is treated as version 0 in memory only. It is written only if
			// the upgrade loop changes the number.
			if (version == null)
			{
				version = new DBVersion();
				version.GalvotorId = "";
				version.Version = 0;
			}

			var originalVersion = version.Version;

			Logger.Instance.Debug(string.Format("SelfContainedDataBase: Current Database Version is: {0}", originalVersion));
			try
			{
				this.Database.Session().BeginTransaction();
				bool doCommit = false;
				// Each case would raise version.Version by one step. The default case ends the
				// loop, so with no cases the version never changes and the transaction is rolled
				// back.
				do
				{
					switch (version.Version)
					{
						default:
							doCommit = true;
							break;
					}
				}
				while (!doCommit);

				if (version.Version != originalVersion)
				{
					this.Database.Session().GetTable<DBVersion>().InsertOrUpdate(version);
					this.Database.Session().CommitTransaction();
					Logger.Instance.Debug(string.Format("SelfContainedDataBase: Updated database version to: {0}", version.Version));
				}
				else
				{
					this.Database.Session().RollBackTransaction();
				}
			}
			catch (Exception exc)
			{
				this.Database.Session().RollBackTransaction();
				Logger.Instance.Error("SelfContainedDataBase: Failed to update database version", exc);
			}
		}

		/// <summary>
		/// A relation stands for the type of its related table. Nothing links the loaded rows to each
		/// other, so the relation gets its related table here and is listed on its owning table.
		/// </summary>
		private void HandleRelation(DBRelation item)
		{
			item.DBRelatedTable = this.CurrentTables.Where(a => a.GalvotorId == item.DBRelatedTableId).FirstOrDefault();
			item.OriginalType = item.DBRelatedTable.OriginalType;
			this.CurrentTables.Where(a => a.GalvotorId == item.DBTableId).FirstOrDefault()?.DBRelations.Add(item);
		}

		private void HandleRelationSet(DBRelationSet item)
		{
			item.OriginalType = this.CurrentTables.Where(a => a.GalvotorId == item.DBTableId).FirstOrDefault().OriginalType;
		}

		private void HandleRelationSetRelation(DBRelationSetRelation item)
		{
			item.OriginalType = this.CurrentTables.Where(a => a.GalvotorId == item.DBTableId).FirstOrDefault().OriginalType;
		}

		/// <summary>
		/// Gets the i queryable context method.
		/// </summary>
		/// <returns></returns>
		private static MethodInfo GetIQueryableContextMethod()
		{
			if (generateContextMethod == null)
			{
				// First throws if no public generic GetIQueryable exists. The result is cached in
				// a static field and shared by all instances.
				generateContextMethod = typeof(SelfContainedDataBase).GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(a => a.Name == nameof(GetIQueryable) && a.IsGenericMethod).First();
			}

			return generateContextMethod;
		}
	}
}

#pragma warning restore SA1600 // Elements should be documented

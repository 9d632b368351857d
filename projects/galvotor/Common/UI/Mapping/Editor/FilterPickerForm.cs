/*
 * Hosts a filter-building control bound to an ORM type and turns what the user builds into a
 * filter string, a dynamic LINQ where clause, or a list of type-and-property pairs. Assigning
 * RootOrmType or OrmTypeInfoContainer resolves the type's OrmTypeInfo and rebinds the filter
 * control, so whichever is assigned last decides the final binding. After the dialog closes with
 * OK or Cancel, callers read SelectedField, DynamicLinqQuery or PropertyCollectionHolder.
 * PropertyCollectionHolder walks the criteria tree recursively. It records primary keys and every
 * property the filter touches, and switches to the element type inside aggregates. The nested
 * ChildAwareFilterColumn keeps its own child list so navigation and list properties can form a
 * column tree.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.UI.Profile;
using galvotor.Library;
using galvotor.Library.BaseObjects;
using galvotor.Library.DevExpressEx.Data.Filtering.Helpers;
using galvotor.Library.Language;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Common.UI.Mapping.Editor
{
	/// <summary>
	/// A form for inspecting fields from an object and its foreignkey-properties
	/// </summary>
	public partial class FilterPickerForm : ThemeableFormBase
	{
		#region [ + Private fields and methods ]
		/// <summary>
		/// Both menus belong to the filter control's view info and are fetched once in the
		/// constructor, so the handlers stay attached to those exact instances.
		/// </summary>
		DXPopupMenu aggregateMenu;
		DXPopupMenu actionMenu;
		/// <summary>
		/// Recomputed by UpdateRootOrmTypeInfo on every assignment of RootOrmType or
		/// OrmTypeInfoContainer; null when the root type is null or cannot be resolved.
		/// </summary>
		OrmTypeInfo rootOrmTypeInfo;
		LanguageItems languageItems;
		Type _RootOrmType;
		OrmTypeInfoContainer _OrmTypeInfoContainer;
		/// <summary>
		/// While true and type info resolves, the filter control is bound to the resolved database
		/// or actual type instead of the raw root type.
		/// </summary>
		bool GenerateColumnsFromActualTypeOnOrmType = true;
		/// <summary>
		/// Replaced by a fresh list on every read of PropertyCollectionHolder, so results from an
		/// earlier read are never appended to.
		/// </summary>
		List<PropertyDescriptorString> toReturn = new List<PropertyDescriptorString>();

		public FilterPickerForm()
		{
			InitializeComponent();
			SelectedLanguage = LanguageSetter.GlobalLanguageCode;

			fcFilterControl1.ItemClick += new DevExpress.Utils.Frames.LabelInfoItemClickEvent(fcFilterControl1_ItemClick);
			fcFilterControl1.FilterChanged += new DevExpress.XtraEditors.FilterChangedEventHandler(fcFilterControl1_FilterChanged);
			fcFilterControl1.Click += new EventHandler(fcFilterControl1_Click);
			actionMenu = fcFilterControl1.FilterViewInfo.GetNodeActionMenu();
			actionMenu.BeforePopup += new EventHandler(actionMenu_BeforePopup);
			aggregateMenu = fcFilterControl1.FilterViewInfo.GetAggregateColumnMenu();
			aggregateMenu.Items.CollectionChanged += new CollectionChangeEventHandler(aggregateMenu_Items_CollectionChanged);
			aggregateMenu.Click += new EventHandler(aggregateMenu_Click);
			aggregateMenu.BeforePopup += new EventHandler(AggregateMenu_BeforePopup);
			fcFilterControl1.Validating += new System.ComponentModel.CancelEventHandler(fcFilterControl1_Validating);

			fcFilterControl1.PopupMenuShowing += new DevExpress.XtraEditors.Filtering.PopupMenuShowingEventHandler(fcFilterControl1_PopupMenuShowing);
		}

		private void fcFilterControl1_PopupMenuShowing(object sender, DevExpress.XtraEditors.Filtering.PopupMenuShowingEventArgs e)
		{
		}

		private void fcFilterControl1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void actionMenu_BeforePopup(object sender, EventArgs e)
		{
		}

		private void aggregateMenu_Items_CollectionChanged(object sender, CollectionChangeEventArgs e)
		{
		}

		private void AggregateMenu_BeforePopup(object sender, EventArgs e)
		{
		}

		private void aggregateMenu_Click(object sender, EventArgs e)
		{
		}

		private void fcFilterControl1_Click(object sender, EventArgs e)
		{

		}

		private void fcFilterControl1_FilterChanged(object sender, DevExpress.XtraEditors.FilterChangedEventArgs e)
		{

		}

		private void fcFilterControl1_ItemClick(object sender, DevExpress.Utils.Frames.LabelInfoItemClickEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// The orm-type to show
		/// </summary>
		public Type RootOrmType
		{
			get
			{
				return _RootOrmType;
			}
			set
			{
				_RootOrmType = value;
				// Rebinding here means the filter control's available fields change as soon as the
				// type is assigned.
				UpdateRootOrmTypeInfo();
			}
		}

		/// <summary>
		/// The containers of all types known
		/// </summary>
		public OrmTypeInfoContainer OrmTypeInfoContainer
		{
			get { return _OrmTypeInfoContainer; }
			set
			{
				_OrmTypeInfoContainer = value;
				// Setting the container after RootOrmType resolves the type again, this time
				// through the container.
				UpdateRootOrmTypeInfo();
			}
		}

		private void UpdateRootOrmTypeInfo()
		{
			rootOrmTypeInfo = ReturnOrmTypeInfo(_RootOrmType);

			if (GenerateColumnsFromActualTypeOnOrmType && rootOrmTypeInfo != null)
			{
				// DatabaseType wins when present; for info whose DatabaseType is null and
				// ActualType is X, the control is bound to X.
				fcFilterControl1.SourceControl = rootOrmTypeInfo.DatabaseType ?? rootOrmTypeInfo.ActualType;

			}
			else
			{
				// Reached when the root type is null or has no type info, so the control is bound
				// directly to the root type, which may be null.
				fcFilterControl1.SourceControl = _RootOrmType;
			}

		}

		/// <summary>
		/// Returns null for a null type; a caller-supplied container takes precedence over the
		/// global collection.
		/// </summary>
		private OrmTypeInfo ReturnOrmTypeInfo(Type ormType)
		{
			OrmTypeInfo toReturn = null;
			if (ormType != null)
			{
				if (_OrmTypeInfoContainer != null)
				{
					toReturn = _OrmTypeInfoContainer.TryGetAndRegisterOrmType(ormType);
				}
				else
				{
					toReturn = GlobalContainerCollection.Instance.GetOrmTypeInfoForType(ormType);
				}
			}
			return toReturn;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// On a form shown modally, assigning DialogResult closes it and hands the value back
			// to the caller.
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Builds a tree of filter columns from public properties by reflection. Scalars become
		/// leaf columns, and collection or reference properties become parent columns recursed into
		/// up to maxLevel. A null column means results go into the top-level collection; otherwise
		/// they become children of column.
		/// </summary>
		private void HandleTypeFilterColumns(OrmTypeInfo info, ref FilterColumnCollection columns, ChildAwareFilterColumn column, int level, int maxLevel, Type foreignOrmProperty)
		{
			// we are dealing with a list, but we didn't receive the type
			if (info == null)
			{
				// build the filters for the singular type
				if (foreignOrmProperty == null)
				{
					// Without type info and without an explicit type, the root type is reflected
					// over.
					foreignOrmProperty = this._RootOrmType;
				}

				var properties = foreignOrmProperty.GetProperties();

				foreach (var property in properties)
				{
					var fieldName = property.Name;
					var fieldUserName = property.Name;

					var fieldType = property.PropertyType;
					#region handle lists of foreign key info


					// Strings implement IEnumerable and are excluded here. Other collections and
					// every non-value type count as navigation. Past maxLevel such properties are
					// dropped rather than added as plain columns: with maxLevel 2, navigation
					// properties found at level 2 are left out.
					if ((IsTypeIEnumerable(fieldType) && fieldType != typeof(string)) || IsTypeNonValueType(fieldType))
					{
						if (level < maxLevel)
						{
							Type foreignOrmType;
							if (IsTypeIEnumerable(fieldType))
							{
								// The element type comes from the first generic argument, so
								// List<Order> yields Order; this expects a generic collection
								// type.
								foreignOrmType = fieldType.GetGenericArguments()[0];
							}
							else
							{
								foreignOrmType = fieldType;
							}

							var lookupColumn = new ChildAwareFilterColumn(fieldName,
																   fieldUserName,
																   fieldType,
																   new RepositoryItem(),
																   FilterColumnClauseClass.Generic);
							// Recursing before the add means the parent receives a complete
							// subtree.
							HandleTypeFilterColumns(null,
													ref columns,
													lookupColumn,
													level + 1, maxLevel, foreignOrmType);

							if (column == null)
							{
								columns.Add(lookupColumn);
							}
							else
							{
								column.Children.Add(lookupColumn);
							}

						}
					}

					#endregion
					else
					{
						if (column == null)
						{
							columns.Add(BuildFilterColumn(fieldName, fieldUserName, fieldType));
						}
						else
						{
							column.Children.Add(BuildFilterColumn(fieldName, fieldUserName, fieldType));
						}

					}
				}
			}
			else
			{
				// With type info, properties come from ActualType. Nested types are only followed
				// when the info's container resolves them.
				foreach (var property in info.ActualType.GetProperties())
				{
					var fieldName = property.Name;
					var fieldUserName = property.Name;
					var fieldType = property.PropertyType;

					#region handle lists
					if ((IsTypeIEnumerable(fieldType) && fieldType != typeof(string)) || IsTypeNonValueType(fieldType))
					{
						if (level < maxLevel)
						{
							Type foreignOrmType;
							if (IsTypeIEnumerable(fieldType))
							{
								foreignOrmType = fieldType.GetGenericArguments()[0];
							}
							else
							{
								foreignOrmType = fieldType;
							}

							// do we know this type?
							var foreignOrmTypeInfo = info.OrmTypeInfoContainer.TryGetAndRegisterOrmType(foreignOrmType);
							// yes, we know this type
							if (foreignOrmTypeInfo != null)
							{
								// A one to many type: List<...>
								ChildAwareFilterColumn foreignFilterColumn = new ChildAwareFilterColumn(fieldName,
													   fieldUserName,
													   fieldType,
													   new RepositoryItem(),
													   FilterColumnClauseClass.Generic);

								// Both flags follow whether the property is a collection:
								// List<Order> gives true, a single Customer reference gives false,
								// overriding the class defaults of true.
								foreignFilterColumn.SetIsList(IsTypeIEnumerable(fieldType));
								foreignFilterColumn.SetIsAggregate(IsTypeIEnumerable(fieldType));
								HandleTypeFilterColumns(foreignOrmTypeInfo,
														ref columns,
														foreignFilterColumn,
														level + 1, maxLevel, null);

								if (column == null)
								{
									columns.Add(foreignFilterColumn);
								}
								else
								{
									column.Children.Add(foreignFilterColumn);
									// A single reference nested under another column, whose own
									// type yielded no child columns, is marked to show as one
									// column.
									if (!IsTypeIEnumerable(fieldType) && !foreignFilterColumn.Children.HasAny() && !foreignFilterColumn.HasChildren)
									{
										foreignFilterColumn.SetRepresentAsSingleColumn(true);
									}
								}
							}
						}
					}
					#endregion
					else
					{

						if (column == null)
						{
							columns.Add(BuildFilterColumn(fieldName, fieldUserName, fieldType));
						}
						else
						{
							column.Children.Add(BuildFilterColumn(fieldName, fieldUserName, fieldType));
						}
					}
				}
			}
		}

		/// <summary>
		/// The filter string of the filter control
		/// </summary>
		public string SelectedField
		{
			// Assigning a filter string loads it into the control as criteria; reading returns the
			// control's current text form.
			get { return fcFilterControl1.FilterString; }
			set { fcFilterControl1.FilterString = value; }
		}

		/// <summary>
		/// The current filter criteria as a dynamic linq where clause
		/// </summary>
		public string DynamicLinqQuery
		{
			get
			{
				// Converted from the live criteria object on each read; nothing is cached.
				return new GalvotorDynamicLinqWhereGenerator().Process(fcFilterControl1.FilterCriteria);
			}
		}

		/// <summary>
		/// Returns false for structs and string and true for everything else. int? is a Nullable
		/// struct, so it gives false, while classes, interfaces, arrays and List&lt;T&gt; give
		/// true.
		/// </summary>
		private static bool IsTypeNonValueType(Type type)
		{
			if (type.IsSubclassOf(typeof(ValueType)) || type.Equals(typeof(string)))
			{
				return false;
			}

			return true;
		}

		private static bool IsTypeIEnumerable(Type type)
		{
			// Checks only the interfaces the type implements; string passes this test, which is
			// why callers exclude it separately.
			return type.GetInterfaces().Any(t => t == typeof(System.Collections.IEnumerable));
		}

		/// <summary>
		/// Picks the editor and clause class from the exact type. DateTime and DateTime? get a date
		/// editor, and the listed numeric types get a spin editor. Anything else, such as double or
		/// bool, falls through to a text editor with the String clause class.
		/// </summary>
		private static FilterColumn BuildFilterColumn(string internalName, string externalName, Type type)
		{
			UnboundFilterColumn toReturn = null;
			if (type == typeof(string))
			{
				toReturn = new UnboundFilterColumn(internalName, externalName, type, new RepositoryItemTextEdit(), FilterColumnClauseClass.String);
			}
			else if (type == typeof(DateTime) || type == typeof(Nullable<DateTime>))
			{
				toReturn = new UnboundFilterColumn(internalName, externalName, type, new RepositoryItemDateEdit(), FilterColumnClauseClass.DateTime);
			}
			else if (type == typeof(int) ||
								type == typeof(long) ||
								type == typeof(int) ||
								type == typeof(float) ||
								type == typeof(decimal))
			{
				toReturn = new UnboundFilterColumn(internalName, externalName, type, new RepositoryItemSpinEdit(), FilterColumnClauseClass.Generic);
			}
			else
			{
				toReturn = new UnboundFilterColumn(internalName, externalName, type, new RepositoryItemTextEdit(), FilterColumnClauseClass.String);
			}

			return toReturn;
		}

		private sealed partial class ChildAwareFilterColumn : UnboundFilterColumn
		{
			private bool? _HasChildren;

			public ChildAwareFilterColumn(string internalName, string externalName, Type type, RepositoryItem repositoryItem, FilterColumnClauseClass clauseClass)
				: base(internalName, externalName, type, repositoryItem, clauseClass) { }

			/// <summary>
			/// Each instance gets its own list, and Children returns that same list, so callers'
			/// Add calls modify it directly.
			/// </summary>
			protected List<IBoundProperty> ChildColumns = new List<IBoundProperty>();
			public override List<IBoundProperty> Children
			{
				get
				{

					return ChildColumns;
				}
			}
			/// <summary>
			/// Set by SetRepresentAsSingleColumn; while unset this defers to the base class.
			/// </summary>
			public override bool HasChildren
			{
				get
				{
					if (_HasChildren.HasValue)
					{
						return _HasChildren.Value;
					}

					return base.HasChildren;
				}
			}
			/// <summary>
			/// Both flags default to true until set otherwise.
			/// </summary>
			bool _IsList = true;
			public override bool IsList
			{
				get
				{
					return _IsList;
				}
			}

			bool _IsAggregate = true;
			public override bool IsAggregate
			{
				get
				{
					return _IsAggregate;
				}
			}

			protected IBoundProperty ParentColumn;
			public override IBoundProperty Parent
			{
				get
				{
					return ParentColumn;
				}
				set
				{
					ParentColumn = value;
					// Assigning Parent also appends this column to the parent's Children, so the
					// value must not be null.
					ParentColumn.Children.Add(this);
				}
			}

			public override void SetParent(IBoundProperty parent)
			{
				// The base bookkeeping runs first, then the Parent setter records the parent and
				// registers this column as its child.
				base.SetParent(parent);
				this.Parent = parent;
			}
		}

		/// <summary>
		/// Retrieve a collection of PropertyDescriptors used to select a property on the data-objects of type ObjectType.
		/// </summary>
		public List<PropertyDescriptorString> PropertyCollectionHolder
		{
			get
			{
				// When there is no filter criteria, the result is an empty list.
				toReturn = new List<PropertyDescriptorString>();
				// Add the primary keys
				if (fcFilterControl1.FilterCriteria != null)
				{
					// Resolved again from RootOrmType instead of reusing rootOrmTypeInfo; the
					// root's primary keys are added before any criteria fields.
					var ormTypeInfo = ReturnOrmTypeInfo(RootOrmType);
					AddPrimaryKeyFieldsToFieldHolders(ormTypeInfo, ref toReturn);

					// Add the field in the filter criteria
					if (ormTypeInfo != null)
					{
						// Properties at the root level are recorded under the ORM info's
						// OriginalType name.
						var objectFullyQualifiedName = ormTypeInfo.OriginalType.AssemblyQualifiedName;
						HandleOperandsToFieldHolders(fcFilterControl1.FilterCriteria, ref toReturn, ormTypeInfo, objectFullyQualifiedName);
					}
					else
					{
						// Without type info the root type's own name is used, and aggregates found
						// later contribute nothing because they require type info.
						var objectFullyQualifiedName = RootOrmType.AssemblyQualifiedName;
						HandleOperandsToFieldHolders(fcFilterControl1.FilterCriteria, ref toReturn, ormTypeInfo, objectFullyQualifiedName, RootOrmType);
					}
				}

				return toReturn;

			}
		}

		public void AddPrimaryKeyFieldsToFieldHolders(OrmTypeInfo ormTypeInfo, ref List<PropertyDescriptorString> destination)
		{
			// Does nothing for null info, a missing primary key, or an empty field list.
			if (ormTypeInfo != null && ormTypeInfo.PrimaryKey != null && ormTypeInfo.PrimaryKey.Fields != null && ormTypeInfo.PrimaryKey.Fields.Count > 0)
			{
				var objectFullyQualifiedName = ormTypeInfo.OriginalType.AssemblyQualifiedName;

				foreach (var field in ormTypeInfo.PrimaryKey.Fields)
				{
					if (!destination.Any(f => f.ObjectTypeDescriptor == objectFullyQualifiedName && f.PropertyNameDescriptor == field.FieldName))
					{
						AddFieldToFieldHolder(objectFullyQualifiedName, field.FieldName, ref destination);
					}
				}
			}
		}

		public void AddFieldToFieldHolder(string objectType, string fieldName, ref List<PropertyDescriptorString> destination)
		{
			// Deduplicates on the type-and-field pair: adding ("T", "Id") twice leaves one entry.
			if (!destination.Any(f => f.ObjectTypeDescriptor == objectType && f.PropertyNameDescriptor == fieldName))
			{
				var toAdd = new PropertyDescriptorString();
				toAdd.ObjectTypeDescriptor = objectType;
				toAdd.PropertyNameDescriptor = fieldName;
				destination.Add(toAdd);
			}
		}

		public void HandleOperandsToFieldHolders(DevExpress.Data.Filtering.CriteriaOperator op, ref List<PropertyDescriptorString> destination, OrmTypeInfo parentOrmTypeInfo, string objectFullyQualifiedName = null, Type nonOrmType = null)
		{
			// Dispatch compares exact runtime types, so a subclass of a listed operator reaches
			// the final throw; op must not be null.
			var typeOfOperator = op.GetType();

			if (typeOfOperator == typeof(OperandProperty))
			{
				// OperandProperty: A property in a data - the easiest type.
				var tfieldValue = (OperandProperty)op;

				// Add the field to the list
				AddFieldToFieldHolder(objectFullyQualifiedName, tfieldValue.PropertyName, ref destination);
			}
			// BinaryOperator: The  left and right hand side of an equation.
			// Allmost  every part of the dynamic linq expression have one if not more of thbinary operators.
			else if (typeOfOperator == typeof(BinaryOperator))
			{
				var tbinaryOperator = (BinaryOperator)op;
				// Only the left operand is walked; for [Price] > 10 that records Price.
				HandleOperandsToFieldHolders(tbinaryOperator.LeftOperand, ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
			}
			// FunctionOperator: A function. Achieved by using FunctionOperatorType: Iif, Custom, it, now, abs, acos, bin, char, charIndex, 
			// concat, endsWith, padCenter, padLeft, padRight...  and many more.
			else if (typeOfOperator == typeof(FunctionOperator))
			{
				var tfunctionOperator = (FunctionOperator)op;
				// Only the first operand is walked; for StartsWith([Name], 'A') that records Name.
				HandleOperandsToFieldHolders(tfunctionOperator.Operands[0], ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
			}
			// AggregateOperand: An aggregate of some data, ex,  rows in a subtable: Sum(SubTable.[MyNumberColumn]), min(SubTable.[MyNumberColumn]), avg(...), exists (....) and so on.
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.AggregateOperand))
			{
				if (parentOrmTypeInfo != null)
				{
					var toHandle = (DevExpress.Data.Filtering.AggregateOperand)op;
					// Takes the first foreign key whose MyType equals the aggregated collection's
					// type; when none matches, the aggregate adds nothing.
					var foreignKeyInfo = parentOrmTypeInfo.ForeignKeys.Where(f => f.MyType == toHandle.CollectionProperty.PropertyType).FirstOrDefault();
					if (foreignKeyInfo != null)
					{
						// Add the identifying navigation member's keyfield(s)
						foreach (var field in foreignKeyInfo.Fields)
						{
							if (!destination.Any(f => f.ObjectTypeDescriptor == objectFullyQualifiedName && f.PropertyNameDescriptor == field.FieldName))
							{
								AddFieldToFieldHolder(objectFullyQualifiedName, field.FieldName, ref destination);
							}
						}

						// Add the foreign navigation member - return the foreigns ormtypeinfo, it is needed later
						var foreignOrmTypeInfo = ReturnOrmTypeInfo(foreignKeyInfo.NavigationMember.Type);
						var foreignFullQualifiedName = foreignOrmTypeInfo.OriginalType.AssemblyQualifiedName;

						foreach (var field in foreignKeyInfo.NavigationKeyFields)
						{
							if (!destination.Any(f => f.ObjectTypeDescriptor == foreignFullQualifiedName && f.PropertyNameDescriptor == field.FieldName))
							{
								AddFieldToFieldHolder(foreignFullQualifiedName, field.FieldName, ref destination);
							}
						}

						Type listItemType;
						// One to many check
						if (IsTypeIEnumerable(foreignKeyInfo.MyType) || IsTypeNonValueType(foreignKeyInfo.MyType))
						{
							// One to many type: List<...>
							if (IsTypeIEnumerable(foreignKeyInfo.MyType))
							{
								// The element type is taken from the first generic argument.
								listItemType = foreignKeyInfo.MyType.GetGenericArguments()[0];
							}
							else
							{
								listItemType = foreignKeyInfo.MyType;
							}

							var foreignMyInfo = ReturnOrmTypeInfo(listItemType);
							var foreignMyFullQualifiedName = foreignMyInfo.OriginalType.AssemblyQualifiedName;
							// The element type's primary keys are added, then its condition and
							// aggregated expression are walked with the element type as context. A
							// field inside [Orders][[Amount] > 5] is therefore recorded under the
							// order type's name.
							AddPrimaryKeyFieldsToFieldHolders(foreignMyInfo, ref destination);

							if (toHandle.Condition != null)
							{
								HandleOperandsToFieldHolders(toHandle.Condition, ref destination, foreignMyInfo, foreignMyFullQualifiedName);
							}
							if (toHandle.AggregatedExpression != null)
							{
								HandleOperandsToFieldHolders(toHandle.AggregatedExpression, ref destination, foreignMyInfo, foreignMyFullQualifiedName);
							}
						}
					}
				}
			}
			// GroupOperator: A group of equations to put in a parentheses.
			// Used to create filters like this: CustomerName like '%Obama%' Or  CompanyName like '%Obama%'
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.GroupOperator))
			{
				var tgroupOperator = (DevExpress.Data.Filtering.GroupOperator)op;

				if (tgroupOperator.Operands != null && tgroupOperator.Operands.Count > 0)
				{
					foreach (var item in tgroupOperator.Operands)
					{
						HandleOperandsToFieldHolders(item, ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
					}
				}
			}
			// BetweenOperator: An operator that checks that a value or a datetime is between valueA and valueB
			// Used to create filters like this:  [Range] Between(5, 10);
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.BetweenOperator))
			{
				var tbetweenOperator = (DevExpress.Data.Filtering.BetweenOperator)op;

				if (tbetweenOperator.BeginExpression != null)
				{
					HandleOperandsToFieldHolders(tbetweenOperator.BeginExpression, ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
				}

				if (tbetweenOperator.EndExpression != null)
				{
					HandleOperandsToFieldHolders(tbetweenOperator.EndExpression, ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
				}
			}
			// UnaryOperator: An operator that checks for isNull or not Null
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.UnaryOperator))
			{
				var tunaryOperator = (DevExpress.Data.Filtering.UnaryOperator)op;
				HandleOperandsToFieldHolders(tunaryOperator.Operand, ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
			}
			// Operand value: A value, the the right hand side of a equation
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.OperandValue))
			{
			}
			// Constant value: A constant value
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.ConstantValue))
			{
			}
			// InOperator: A field compared against a list of values
			else if (typeOfOperator == typeof(DevExpress.Data.Filtering.InOperator))
			{
				var tinOperator = (DevExpress.Data.Filtering.InOperator)op;
				// Only the tested field is walked; the listed values are ignored.
				HandleOperandsToFieldHolders(tinOperator.LeftOperand, ref destination, parentOrmTypeInfo, objectFullyQualifiedName, nonOrmType);
			}
			else
			{
				// Any other unlisted criteria type makes the whole field list
				// fail rather than be skipped.
				throw new NotImplementedException($"The operator {typeOfOperator} is not implemented yet");
			}
		}

		/// <summary>
		/// Set the language code of the this form
		/// </summary>
		protected override void SetLanguage(string languageCode)
		{
			// The base runs first, then the texts are looked up for SelectedLanguage and applied
			// to the caption and both buttons.
			base.SetLanguage(languageCode);

			languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
			Text = languageItems.MappingFilterPickerFormText;
			btnOK.Text = languageItems.MappingFilterPickerFormButtonOkText;
			btnCancel.Text = languageItems.MappingFilterPickerFormButtonCancelText;
		}

		#region window stuff

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer's component container is disposed only on explicit disposal, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.fcFilterControl1 = new galvotor.Common.UI.Mapping.Editor.FilterControlEx();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fcFilterControl1
			// 
			this.fcFilterControl1.AllowAggregateEditing = DevExpress.XtraEditors.FilterControlAllowAggregateEditing.AggregateWithCondition;
			this.fcFilterControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fcFilterControl1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fcFilterControl1.Location = new System.Drawing.Point(12, 12);
			this.fcFilterControl1.Name = "fcFilterControl1";
			this.fcFilterControl1.Size = new System.Drawing.Size(467, 289);
			this.fcFilterControl1.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(356, 307);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(120, 32);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(230, 307);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(120, 32);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// LilliputFilterForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(488, 348);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.fcFilterControl1);
			this.Name = "LilliputFilterForm";
			this.ShowIcon = false;
			this.Text = "Filter Criteria";
			this.ResumeLayout(false);

		}

		private FilterControlEx fcFilterControl1;
		private System.ComponentModel.IContainer components=null;

		#endregion

		private Button btnCancel;
		private Button btnOK;
		#endregion
	}
}

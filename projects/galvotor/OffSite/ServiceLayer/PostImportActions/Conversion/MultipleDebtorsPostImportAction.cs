/*
 * Defines a post-import action that relates rows of a helper type, keyed by open item code and
 * debtor code, to DebtorOpenItem records through a relation mapping container. The mapping and the
 * UI definition are each built on first request and cached in inherited fields. Reflection helpers
 * read or check DebtorOpenItem properties by name, and another turns a string into a quoted
 * literal or a null test.
 */
using galvotor.CompanyData.Model;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.ServiceLayer.PostImportActions.Base;
using galvotor.Plugins.Base;
using galvotor.Plugins.Base.Actions;

namespace galvotor.OffSite.ServiceLayer.PostImportActions.Conversion
{
	[LanguageDisplayName("Create multiple debtors based on debtor items and relink the items.")]
	public class MultipleDebtorsPostImportAction: PostImportActionBase
	{
		[OrmTypeInfo]
		private sealed class OrmTypeInfoData
		{
			private string _firstValue;
			private string _secondValue;
			private string _thirdValue;
		}

		[OrmTypeInfo]
		public class PostImportMultipleDebtorForDebtorOpenItem
		{
			public string DebtorOpenItemCode { get; set; }
			public string DebtorCode { get; set; }
			public string MultipleDebtorCode { get; set; }
			public string MultipleDebtorCodeOriginal { get; set; }

		}

		public MultipleDebtorsPostImportAction()
		{
			DoNotEncapsulateInTransaction = DoNotEncapsulateInTransaction.PostImport;
		}

		public override MappingContainer Mapping
		{
			get
			{
				// Built only once; assigning null through the setter makes the next read rebuild
				// it.
				if (_Mapping == null)
				{
					_Mapping = CreateMappingContainer(ReflectionHelper.PropertyNameWithFullPathFromExpr(()=> Mapping), MappingContainerTypeEnum.RelationMappingProcessor);

					// Registers the helper-to-open-item relation, then four field pairs; the last
					// pair reaches through the item's Debtor to its Code.
					_Mapping.AddRelation(typeof(PostImportMultipleDebtorForDebtorOpenItem), typeof(DebtorOpenItem));

					_Mapping.AddMapping<PostImportMultipleDebtorForDebtorOpenItem, DebtorOpenItem>(
						line => line.MultipleDebtorCode, 
						item => item.PostImportMultipleDebtorCode);

					_Mapping.AddMapping<PostImportMultipleDebtorForDebtorOpenItem, DebtorOpenItem>(
						line => line.MultipleDebtorCodeOriginal,
						item => item.PostImportMultipleDebtorCodeOriginal);

					_Mapping.AddMapping<PostImportMultipleDebtorForDebtorOpenItem, DebtorOpenItem>(
						line => line.DebtorOpenItemCode,
						item => item.Code);

					_Mapping.AddMapping<PostImportMultipleDebtorForDebtorOpenItem, DebtorOpenItem>(
						line => line.DebtorCode,
						item => item.Debtor.Code);

				}
				return _Mapping;
			}

			set => _Mapping = value;
		}

		string GetValueOfProperty(DebtorOpenItem item, string propertyName)
		{
			// Looks up the named property on the item's runtime type and returns the ToString text
			// of its value.
			return item.GetType().GetProperty(propertyName).GetValue(item, null).ToString();
		}

		string EqualExpression(string value)
		{
			// Null yields a leading-space " is null" fragment; otherwise single quotes wrap the
			// value and embedded quotes are doubled, so a'b becomes 'a''b'.
			return value == null ? " is null" : "'" + value.Replace("'", "''") + "'";
		}

		public bool EnteredFieldIsValid(string fieldName)
		{
			DebtorOpenItem debtorOpenItem = new DebtorOpenItem();
			// A fresh instance serves only to reach the type; the check uses the exact,
			// case-sensitive public property name.
			return (debtorOpenItem.GetType().GetProperty(fieldName) != null);
		}

		public override UIDefinitionHolder GetUIDefinition()
		{
			if (_UIDefinition == null)
			{
				// Only the name and enabled flag go under the general group; the holder is passed
				// through the base overload and the result cached.
				UIDefinitionHolder result = new UIDefinitionHolder();
				UIDefinitionHolder group = result.AddGroup<Plugins.Base.LanguageItems>(x => x.DisplayNameGeneralGroup);
				group.AddElement<MultipleDebtorsPostImportAction>(x => x.Name);
				group.AddElement<MultipleDebtorsPostImportAction>(x => x.IsEnabled);

				_UIDefinition = GetUIDefinition(result);
			}

			return _UIDefinition;

		}

	}
}

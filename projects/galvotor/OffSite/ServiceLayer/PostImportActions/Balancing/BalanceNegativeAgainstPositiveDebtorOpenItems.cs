/*
 * Defines a post-import plugin's configuration for balancing negative debtor open items against
 * positive ones: a cached mapping, two settings and a settings screen. The mapping copies each
 * listed field of a DebtorOpenItem onto the nested DebtorOpenItemBalanceType of the same name, and
 * fills its extra BalanceCountryCode through a code-mapping processor. The settings and the UI
 * definition are each built on first read and then reused. A setter can replace a built value, and
 * the replacement is then returned as it is.
 */
using System;
using System.Linq.Expressions;
using galvotor.CompanyData.Model;
using galvotor.Common.Objects.CodeLists;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Processors.CodeMappingProcessors;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.ServiceLayer.PostImportActions.Base;
using galvotor.Plugins.Base;

namespace galvotor.OffSite.ServiceLayer.PostImportActions.Balancing
{
  [LanguageDisplayName("Balance negative against positive debtor open items")]
  public class BalanceNegativeAgainstPositiveDebtorOpenItems : PostImportActionBase
  {
    /// <summary>
    /// Stays null until the property getter first runs or the setter assigns it, so read it through
    /// the property.
    /// </summary>
    private Library.ConfigItems.Config.ConfigItemBase<BalanceNegativeWithPositiveOpenItemsMethodEnum> _BalanceNegativeWithPositiveOpenItemsMethod;
    private Library.ConfigItems.Config.ConfigItemBase<bool> _RemoveClosedItemsAfterBalancing;

    public BalanceNegativeAgainstPositiveDebtorOpenItems()
    {
    }

    public override MappingContainer Mapping
    {
      get
      {
        if (_Mapping == null)
        {
          // Built only while _Mapping is null, so later reads return the same container unless the
          // setter replaces it.
          _Mapping = CreateMappingContainer(ReflectionHelper.PropertyNameWithFullPathFromExpr(() => Mapping), MappingContainerTypeEnum.ObjectRelationMapping);
          // Each AddMapping below pairs a DebtorOpenItemBalanceType property with the
          // DebtorOpenItem property of the same name.
          _Mapping.AddRelation(typeof(DebtorOpenItemBalanceType), typeof(DebtorOpenItem));
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.Code, p => p.Code);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.InvoiceNumber, p => p.InvoiceNumber);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.DebtorCode, p => p.DebtorCode);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.FCCurrencyCode, p => p.FCCurrencyCode);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.BCCurrencyCode, p => p.BCCurrencyCode);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.OriginalAmountBC, p => p.OriginalAmountBC);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.OriginalAmountFC, p => p.OriginalAmountFC);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.OpenAmountBC, p => p.OpenAmountBC);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.OpenAmountFC, p => p.OpenAmountFC);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.VATAmountBC, p => p.VATAmountBC);
          _Mapping.AddMapping<DebtorOpenItemBalanceType, DebtorOpenItem>(p => p.VATAmountFC, p => p.VATAmountFC);
          // BalanceCountryCode has no counterpart to copy on DebtorOpenItem, so its value comes
          // from this processor.
          ProcessorMappingObject processor = _Mapping.CreateProcessor(typeof(CodeMappingProcessor));
          // The processor's inputs are the parameters registered from here to the AddMapping call
          // that targets it.
          _Mapping.AddParameterToProcessor<DebtorOpenItem>(processor, p => p.TransactionTypeCode);
          _Mapping.AddParameterToProcessor<OfflineISOCountry>(processor, p => p.Code);
          _Mapping.AddParameterToProcessor<DebtorOpenItem>(processor, p => p.TransactionTypeCode);
          // Routes the processor's result into BalanceCountryCode rather than mapping a source
          // field directly.
          _Mapping.AddMapping<DebtorOpenItemBalanceType, ProcessorMappingObject>(p => p.BalanceCountryCode, processor);
        }
        return _Mapping;
      }

      set
      {
        _Mapping = value;
      }
    }

    [LanguageDisplayName("Balance negative against positive open items")]
    public Library.ConfigItems.Config.ConfigItemBase<BalanceNegativeWithPositiveOpenItemsMethodEnum> BalanceNegativeWithPositiveOpenItemsMethod
    {
      get
      {
        // Created with DoNotExecute when nothing has been set, so balancing is off until another
        // method is chosen.
        if (_BalanceNegativeWithPositiveOpenItemsMethod == null)
        {
          _BalanceNegativeWithPositiveOpenItemsMethod = new Library.ConfigItems.Config.ConfigItemBase<BalanceNegativeWithPositiveOpenItemsMethodEnum>();
          // EnumCombo makes the setting a choice among the
          // BalanceNegativeWithPositiveOpenItemsMethodEnum values.
          _BalanceNegativeWithPositiveOpenItemsMethod.Type = ConfigItemTypeEnum.EnumCombo;
          _BalanceNegativeWithPositiveOpenItemsMethod.Value = BalanceNegativeWithPositiveOpenItemsMethodEnum.DoNotExecute;
        }
        return _BalanceNegativeWithPositiveOpenItemsMethod;
      }

      set
      {
        _BalanceNegativeWithPositiveOpenItemsMethod = value;
      }
    }

    [LanguageDisplayName("Remove closed items after balancing")]
    public Library.ConfigItems.Config.ConfigItemBase<bool> RemoveClosedItemsAfterBalancing
    {
      get
      {
        // Defaults to true, so closed items are removed after balancing unless this is switched
        // off.
        if (_RemoveClosedItemsAfterBalancing == null)
        {
          _RemoveClosedItemsAfterBalancing = new Library.ConfigItems.Config.ConfigItemBase<bool>();
          _RemoveClosedItemsAfterBalancing.Type = ConfigItemTypeEnum.Bool;
          _RemoveClosedItemsAfterBalancing.Value = true;
        }
        return _RemoveClosedItemsAfterBalancing;
      }

      set
      {
        _RemoveClosedItemsAfterBalancing = value;
      }
    }

    public override UIDefinitionHolder GetUIDefinition()
    {
      // Built once and cached in _UIDefinition, so later calls return the same holder.
      if (_UIDefinition == null)
      {
        var UIDef = new UIDefinitionHolder();

        // The general group shows the plugin name and enabled flag, and the options group shows
        // the two settings, each element added right after its group.
        UIDef.AddGroup((Plugins.Base.LanguageItems items) => items.DisplayNameGeneralGroup);
        UIDef.AddElement((BalanceNegativeAgainstPositiveDebtorOpenItems plugin) => plugin.Name);
        UIDef.AddElement((BalanceNegativeAgainstPositiveDebtorOpenItems plugin) => plugin.IsEnabled);

        UIDef.AddGroup((Plugins.Base.LanguageItems items) => items.DisplayNameOptionsGroup);
        UIDef.AddElement((BalanceNegativeAgainstPositiveDebtorOpenItems plugin) => plugin.BalanceNegativeWithPositiveOpenItemsMethod);
        UIDef.AddElement((BalanceNegativeAgainstPositiveDebtorOpenItems plugin) => plugin.RemoveClosedItemsAfterBalancing);

        // The assembled holder goes through the base overload, and that result is what gets
        // cached.
        _UIDefinition = GetUIDefinition(UIDef);
      }
      return _UIDefinition;
    }

    /// <summary>
    /// Extends DebtorOpenItem with a single string so the mapped copy can carry a balance country
    /// code alongside the copied fields.
    /// </summary>
    [OrmTypeInfo()]
    public class DebtorOpenItemBalanceType : DebtorOpenItem
    {
      private string _BalanceCountryCode;

      public string BalanceCountryCode
      {
        get
        {
          return _BalanceCountryCode;
        }

        set
        {
          _BalanceCountryCode = value;
        }
      }
    }

    /// <summary>
    /// DoNotExecute is the first member and so the enum's default value. The other four pair a
    /// currency scope (base only, or base and foreign) with a date to order by (due date or invoice
    /// date).
    /// </summary>
    public enum BalanceNegativeWithPositiveOpenItemsMethodEnum
    {
      DoNotExecute,
      BaseCurrencyOnlyByDueDate,
      BaseAndForeignCurrencyByDueDate,
      BaseCurrencyOnlyByInvoiceDate,
      BaseAndForeignCurrencyByInvoiceDate
    }
  }
}

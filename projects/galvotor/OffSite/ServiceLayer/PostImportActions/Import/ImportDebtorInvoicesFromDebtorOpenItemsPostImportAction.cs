/*
 * Copies recent debtor open items into the debtor invoice table after an import runs.
 * ExecutePostImport opens a contract database session and, if configured, empties DebtorInvoice.
 * It then works out a cutoff date from the day-window setting. The DebtorOpenItem rows on or after
 * that date go to ApplyMappingsAndSave through the Mapping container, which relates DebtorInvoice
 * to DebtorOpenItem and auto-maps between them. Both settings, the mapping and the UI definition
 * are created on first access and reused afterwards.
 */
using System;
using System.Linq;
using galvotor.Common.Objects.IoC;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Logging;
using galvotor.OffSite.Objects;
using galvotor.OffSite.ServiceLayer.PostImportActions.Base;
using galvotor.Plugins.Base;
using IQToolkit.Data.Common;
using IQToolkit.Data;
using galvotor.CompanyData.Model;
using galvotor.Library.Mapping;
using galvotor.Library.ConfigItems.Config;
using IQToolkit;
using galvotor.Library.Generics;
using galvotor.Plugins.Base.Enums;
using PluginLanguageItems = galvotor.Plugins.Base.LanguageItems;


namespace galvotor.OffSite.ServiceLayer.PostImportActions.Import
{
  [LanguageDisplayName("Import Debtor invoices from Debtor open items")]
  public class ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction : PostImportActionBase
  {
    #region DBConfig settings

    ConfigItemBase<Int32> _ImportInvoicesNotOlderThanXDays;

    [LanguageDisplayName("Invoices not older than X days")]
    public ConfigItemBase<Int32> ImportInvoicesNotOlderThanXDays
    {
      // Created with a default of 30 days on the first get when nothing was assigned, and typed as
      // a non-negative integer.
      get { return _ImportInvoicesNotOlderThanXDays ?? (_ImportInvoicesNotOlderThanXDays = new ConfigItemBase<Int32> { Value = 30, Type = ConfigItemTypeEnum.NoneNegativeInt }); }
      set { _ImportInvoicesNotOlderThanXDays = value; }
    }

    ConfigItemBase<Boolean> _ClearInvoicesBeforeProcessing;

    [LanguageDisplayName("Clear Invoices before processing")]
    public ConfigItemBase<Boolean> ClearInvoicesBeforeProcessing
    {
      // Defaults to true, so unless turned off every run rebuilds the invoice table instead of
      // adding to it.
      get { return _ClearInvoicesBeforeProcessing ?? (_ClearInvoicesBeforeProcessing = new ConfigItemBase<Boolean> { Value = true, Type = ConfigItemTypeEnum.Bool }); }
      set { _ClearInvoicesBeforeProcessing = value; }
    }
    #endregion
    public override MappingContainer Mapping
    {
      get
      {
        if (_Mapping == null)
        {
          // Built once and cached in _Mapping; the container is named after the full property path
          // of Mapping and tagged as a post-import mapping.
          _Mapping = CreateMappingContainer(ReflectionHelper.PropertyNameWithFullPathFromExpr(() => Mapping), MappingContainerTypeEnum.PostImport);
          _Mapping.AddRelation(typeof(DebtorInvoice), typeof(DebtorOpenItem));
          _Mapping.AddAutoMap(typeof(DebtorInvoice), typeof(DebtorOpenItem), null);
        }
        return _Mapping;
      }
      set => _Mapping = value;
    }


    #region Post import action methods

    public override void ExecutePostImport()
    {


      IDbEntityProvider contractDatabase = _ContractDatabase.Session();

      Logger.Instance.Info("Import invoices from non cleared debitor items");

      // When set, every DebtorInvoice row is deleted before mapping, so invoices from earlier runs
      // are dropped even if they fall outside the current window.
      if (GetValueFromSetting((ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction a) => a.ClearInvoicesBeforeProcessing.Value))
      {
        contractDatabase.ExecuteCommand("Delete from DebtorInvoice");
        Logger.Instance.Info("Invoice table was reset");
      }

      // The cutoff is midnight today minus N days, e.g. N = 30 gives midnight thirty days ago, and
      // N = 0 gives midnight today, so only items dated today pass.
      DateTime minOpeningDate = DateTime.Now.Date.AddDays(-1 * GetValueFromSetting((ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction a) => a.ImportInvoicesNotOlderThanXDays.Value));


      var debtorItems = contractDatabase.GetEntities<DebtorOpenItem>()
                                          .Where(
                                              a => a.InvoiceDate >= minOpeningDate
                                            );


      // The query is only defined here and handed over inside a lambda, so ApplyMappingsAndSave
      // decides when it is run.
      ApplyMappingsAndSave(Mapping, () => debtorItems);

    }
    #endregion
    #region UIDefinition

    /// <summary>
    /// Built once and cached in _UIDefinition: the general group shows Name and IsEnabled, and the
    /// options group shows the two settings above.
    /// </summary>
    public override UIDefinitionHolder GetUIDefinition()
    {
      if (_UIDefinition == null)
      {
        var holder = new UIDefinitionHolder();

        var generalGroup = holder.AddGroup<PluginLanguageItems>(a => a.DisplayNameGeneralGroup);
        generalGroup.AddElement<ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction>(a => a.Name);
        generalGroup.AddElement<ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction>(a => a.IsEnabled);

        var optionsGroup = holder.AddGroup<PluginLanguageItems>(a => a.DisplayNameOptionsGroup);
        optionsGroup.AddElement<ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction>(a => a.ImportInvoicesNotOlderThanXDays);
        optionsGroup.AddElement<ImportDebtorInvoicesFromDebtorOpenItemsPostImportAction>(a => a.ClearInvoicesBeforeProcessing);

        _UIDefinition = GetUIDefinition(holder);
      }
      return _UIDefinition;
    }
    #endregion
  }
}

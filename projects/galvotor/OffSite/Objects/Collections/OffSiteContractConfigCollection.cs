/*
 * Groups one offline contract with its product configurations. The contract stays null until
 * assigned, while the configuration list starts empty. OffSiteContractProductConfigCollection
 * derives from OfflineContractProductConfig and adds nothing, so every member comes from the base
 * and an instance can be passed wherever the base type is expected.
 */
using System.Collections.Generic;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;

namespace galvotor.OffSite.Objects.Collections
{
  public class OffSiteContractConfigCollection
  {
    #region Static Fields

    #endregion Static Fields

    #region Fields

    OfflineContract _Contract;

    /// <summary>
    /// A null assigned through the property is kept and returned as null, because the getter does
    /// not replace it.
    /// </summary>
    List<OffSiteContractProductConfigCollection> _ContractProductConfigs = new List<OffSiteContractProductConfigCollection>();

    #endregion Fields

    #region Constructors/Destructors

    #endregion Constructors/Destructors

    #region Properties

    #region Public Properties

    public OfflineContract Contract
    {
      get => _Contract;
      set => _Contract = value;
    }

    public List<OffSiteContractProductConfigCollection> ContractProductConfigs
    {
      get => _ContractProductConfigs;
      set => _ContractProductConfigs = value;
    }
    #endregion Public Properties

    #endregion Properties
    #region Methods

    #region Public Methods

    #endregion Public Methods

    #region Internal Methods

    #endregion Internal Methods

    #region Protected Methods

    #endregion Protected Methods

    #region Private Methods

    #endregion Private Methods

    #endregion Methods
  }

  /// <summary>
  /// Empty subclass that gives the list its own element type; base members supply all of its data.
  /// </summary>
  public class OffSiteContractProductConfigCollection:OfflineContractProductConfig
  {
    #region Constructors/Destructors

    #endregion Constructors/Destructors

    #region Properties
    #region Public Properties

    #endregion Public Properties
    #endregion Properties
    #region Methods

    #region Public Methods

    #endregion Public Methods

    #region Internal Methods

    #endregion Internal Methods

    #region Protected Methods

    #endregion Protected Methods

    #region Private Methods

    #endregion Private Methods

    #endregion Methods
  }

}

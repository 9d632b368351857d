using System;

namespace galvotor.Library.ConfigItems.Config
{
  /// <summary>Basisklasse für <see cref="IConfigItem"/> EventArgs</summary>
  public abstract class ConfigurationEventArgsBase : EventArgs
  {
    /// <summary>Initialisiert ein neues <see cref="ConfigurationEventArgsBase"/> Objekt.</summary>
    /// <param name="configItem">Config Item</param>
    public ConfigurationEventArgsBase(IConfigItem configItem)
    {
      // The item is stored as given; null is not rejected.
      this.configItem = configItem;
    }

    private IConfigItem configItem;

    /// <summary>Addiertes/Entferntes Element.</summary>
    public IConfigItem ConfigItem 
    {
      get { return configItem; }
    }
  }
}

/*
 * Wraps proxy settings as a config item and turns them into a WebserviceProxy for web service
 * calls. Each ProxyConfigItem constructor creates a fresh ProxyConfig, a plain settings holder. By
 * default it uses the system proxy and default credentials and does not bypass local addresses.
 * The GetWebserviceProxy extension copies those settings one by one onto a new WebserviceProxy.
 */
using System;
using galvotor.Library.Language.Objects;
using galvotor.Library.Webservices;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
  /// <summary>Repräsentiert ein Proxy-Konfigurations Objekt</summary>
  public sealed class ProxyConfigItem : ConfigItemBase<ProxyConfig>
  {
    #region Constructors
    /// <inheritdoc />
    public ProxyConfigItem()
    {
      // Display name stays null here. Help text and sort order are not set by either constructor.
      Group = null;
      DisplayName = null;
      Enabled = true;
      Type = ConfigItemTypeEnum.Proxy;
      Value = new ProxyConfig();
    }

    /// <inheritdoc />
    public ProxyConfigItem(IGroup group, ILocalizedString displayName)
    {
      Group = group;
      DisplayName = displayName;
      Enabled = true;
      Type = ConfigItemTypeEnum.Proxy;
      Value = new ProxyConfig();
    }
    #endregion
    #region Methods
    ///<inheritdoc />
    public override bool IsValid(out ILocalizedString validationMessage)
    {
      // Only delegates to base validation; no proxy-specific checks such as a non-empty
      // HostAndPort are made.
      return base.IsValid(out validationMessage);
    }
    #endregion
  }

  /// <summary>Beinhaltet eine Proxy Konfiguration.</summary>
  public class ProxyConfig
  {
    private bool bypassForLocal = false;
    private string hostAndPort;
    private string password;
    /// <summary>
    /// Because default credentials are on from the start, UserName and PassWord stay null unless
    /// set, and are copied as null.
    /// </summary>
    private bool useDefaultCredentials = true;
    private bool useDefaultProxy = true;
    private string username;
    /// <summary>Benutze Standard Proxy</summary>
    public bool UseDefaultProxy
    {
      get => useDefaultProxy;
      set => useDefaultProxy = value;
    }
    /// <summary>Umgeht Proxy für lokale Adressen</summary>
    public bool ByPassForLocal
    {
      get => bypassForLocal;
      set => bypassForLocal = value;
    }
    /// <summary>Server Hostname und Port</summary>
    public string HostAndPort
    {
      get => hostAndPort;
      set => hostAndPort = value;
    }
    /// <summary>Benutze Standard Anmeldetoken</summary>
    public bool UseDefaultCredentials
    {
      get => useDefaultCredentials;
      set => useDefaultCredentials = value;
    }
    /// <summary>Nutzerkonto</summary>
    public string UserName
    {
      get => username;
      set => username = value;
    }
    /// <summary>Kontokennwort</summary>
    public string PassWord
    {
      get => password;
      set => password = value;
    }
  }
  
  /// <summary>Extensions auf der ProxyConfig Klasse.</summary>
  public static class ProxyConfigExtension
  {
    /// <summary>Webservice Proxy aus ProxyConfig abrufen</summary>
    /// <returns>Webservice Proxy</returns>
    public static WebserviceProxy GetWebserviceProxy(this ProxyConfig value)
    {
      WebserviceProxy wsProxy = new WebserviceProxy();
      // A null config yields a WebserviceProxy exactly as its own constructor left it, instead of
      // throwing.
      if (value != null)
      {
        wsProxy.UseDefaultProxy      = value.UseDefaultProxy;
        wsProxy.ByPassOnLocal        = value.ByPassForLocal;
        wsProxy.UseDefaultCredentials= value.UseDefaultCredentials;
        wsProxy.Username             = value.UserName;
        wsProxy.Password             = value.PassWord;
        // HostAndPort goes to Address unchanged; nothing here splits or parses host and port.
        wsProxy.Address              = value.HostAndPort;
      }

      return wsProxy;
    }
  }
}

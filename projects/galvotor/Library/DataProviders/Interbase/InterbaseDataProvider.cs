#nullable disable
using System.Data.Common;
using galvotor.Library.DataProviders.Base;
using fendevio.data.oledb;

namespace galvotor.Library.DataProviders.Interbase;

/// <summary>
/// Exposes InterBase through the shared factory-based provider, using the FENDEVIO OLE DB factory.
/// </summary>
public class InterbaseDataProvider : 
  DbProviderFactoryDataProvider
{
  /// <summary>
  /// Every instance shares the single OleDbFactory.Instance rather than creating its own factory.
  /// </summary>
  public InterbaseDataProvider()
    : base(OleDbFactory.Instance)
  {
  }
}

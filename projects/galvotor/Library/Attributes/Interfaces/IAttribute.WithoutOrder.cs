/*
 * Common contract: every attribute reports its kind and raises property-change notifications.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives

  using System.ComponentModel;

  #endregion

  public interface IAttribute : INotifyPropertyChanged
  {
    #region Properties

    AttributeTypeEnum AttributeType { get; }

    #endregion
  }
}

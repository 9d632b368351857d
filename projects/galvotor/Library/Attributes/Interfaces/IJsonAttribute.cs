/*
 * Marker interface for JSON attributes; it adds nothing to IAttribute.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public interface IJsonAttribute : IAttribute
  {
    #region Properties

    #endregion
  }
}

/*
 * Marker interface for support attributes; it adds nothing to IAttribute.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public interface ISupportAttribute : IAttribute
  {
    #region Properties

    #endregion
  }
}

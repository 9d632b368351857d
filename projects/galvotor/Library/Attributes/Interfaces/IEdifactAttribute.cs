/*
 * Marker interface for Edifact attributes; it adds nothing to IAttribute.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public interface IEdifactAttribute : IAttribute
  {
    #region Properties

    #endregion
  }
}

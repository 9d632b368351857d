/*
 * Marker interface for XML attributes; it adds nothing to IAttribute.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public interface IXmlAttribute : IAttribute
  {
    #region Properties

    #endregion
  }
}

/*
 * Marker interface for Excel attributes; it adds nothing to IAttribute.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public interface IExcelAttribute : IAttribute
  {
    #region Properties

    #endregion
  }
}

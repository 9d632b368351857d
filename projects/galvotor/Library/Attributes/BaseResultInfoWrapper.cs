/*
 * Subclasses BaseResultInfo unchanged; BaseValidationAttribute.Execute returns this type.
 */
using galvotor.Library.BaseObjects;

namespace galvotor.Library.Attributes
{
  public class BaseResultInfoWrapper : BaseResultInfo
  {
    #region Constructors

    public BaseResultInfoWrapper()
     : base()
    {

    }
    #endregion
  }

}

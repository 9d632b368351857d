/*
 * Subclasses ListBaseResultInfo unchanged and offers it under the attributes interfaces namespace.
 */
using galvotor.Library.BaseObjects;

namespace galvotor.Library.Attributes.Interfaces
{
  public class ListBaseResultInfoWrapper : ListBaseResultInfo
  {
    #region Constructors

    public ListBaseResultInfoWrapper()
     : base()
    {

    }
    #endregion
  }

}

/*
 * Subclasses ListSourceFieldDescription unchanged, with only a constructor that calls the base
 * constructor.
 */
using galvotor.Library.BaseObjects;

namespace galvotor.Library.Attributes.Interfaces
{
  public class ListSourceFieldDescriptionWrapper : ListSourceFieldDescription
  {
    #region Constructors

    public ListSourceFieldDescriptionWrapper()
     : base()
    {

    }
    #endregion
  }

}

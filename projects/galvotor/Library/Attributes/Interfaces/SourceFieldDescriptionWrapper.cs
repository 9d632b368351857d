/*
 * Subclasses SourceFieldDescription without new members; its constructor only calls the
 * parameterless base constructor.
 */
using galvotor.Library.BaseObjects;

namespace galvotor.Library.Attributes.Interfaces
{
  public class SourceFieldDescriptionWrapper : SourceFieldDescription
  {
    #region Constructors

    public SourceFieldDescriptionWrapper()
     : base()
    {

    }
    #endregion
  }

}

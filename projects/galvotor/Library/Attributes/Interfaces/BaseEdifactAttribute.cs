/*
 * Base for Edifact attributes: it calls the base constructor with order 0 and reports
 * AttributeTypeEnum.Edifact as its kind.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public class BaseEdifactAttribute : BaseAttribute, IEdifactAttribute
  {
    #region Constructors

    public BaseEdifactAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Edifact;

    #endregion
  }
}

/*
 * Base for JSON attributes: it calls the base constructor with order 0 and reports
 * AttributeTypeEnum.Json as its kind.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public class BaseJsonAttribute : BaseAttribute, IJsonAttribute
  {
    #region Constructors

    public BaseJsonAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Json;

    #endregion
  }
}

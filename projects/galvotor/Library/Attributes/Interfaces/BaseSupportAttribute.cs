/*
 * Base for support attributes: it passes order 0 to BaseAttribute and reports
 * AttributeTypeEnum.Support as its kind.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public class BaseSupportAttribute : BaseAttribute, ISupportAttribute
  {
    #region Constructors

    public BaseSupportAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Support;

    #endregion
  }
}

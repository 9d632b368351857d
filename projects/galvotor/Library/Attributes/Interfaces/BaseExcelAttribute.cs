/*
 * Base for Excel attributes: it passes order 0 to BaseAttribute and reports
 * AttributeTypeEnum.Excel as its kind.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public class BaseExcelAttribute : BaseAttribute, IExcelAttribute
  {
    #region Constructors

    public BaseExcelAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Excel;

    #endregion
  }
}

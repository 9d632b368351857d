/*
 * Base for XML attributes: it calls the base constructor with order 0 and reports
 * AttributeTypeEnum.Xml as its kind.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public class BaseXmlAttribute : BaseAttribute, IXmlAttribute
  {
    #region Constructors

    public BaseXmlAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Xml;

    #endregion
  }
}

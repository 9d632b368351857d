/*
 * Base for formatters: it reports AttributeTypeEnum.Formatting, and its Execute throws
 * NotImplementedException. Every formatter therefore overrides Execute to turn a field value and
 * field name into text.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives

  using System;

  #endregion

  public class BaseFormattingAttribute : BaseAttribute, IFormattingAttribute
  {
    #region Constructors

    public BaseFormattingAttribute()
     : base(0)
    {
    }

    #endregion

    #region Properties

    public override AttributeTypeEnum AttributeType => AttributeTypeEnum.Formatting;

    #endregion

    #region Methods

    public virtual string Execute(object value,
      string fieldName)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}

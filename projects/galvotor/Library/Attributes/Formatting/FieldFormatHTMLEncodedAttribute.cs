namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;
  using System.Net;

  #endregion

  /// <summary>
  /// HTML-encodes the value; the XML export writes such a field raw, as it is already encoded.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class FieldFormatHTMLEncodedAttribute : BaseFormattingAttribute
  {
    #region Constructors

    public FieldFormatHTMLEncodedAttribute([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Methods

    public override string Execute(object value,
      string fieldName)
    {
      // A null value passes through as null.
      if (value == null)
      {
        return null;
      }

      return WebUtility.HtmlEncode(value.ToString());
    }
    #endregion
  }
}

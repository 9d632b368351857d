/*
 * Formatter that uppercases a string value using the current culture's rules. A null value is
 * returned as it is, and a non-string value makes the cast throw.
 */
namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;

  #endregion

  [AttributeUsage(AttributeTargets.Property)]
  public class ToUpperFormatter : BaseFormattingAttribute
  {
    #region Constructors

    public ToUpperFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Executes this instance.
    /// </summary>
    public override string Execute(object value,
      string fieldName)
    {
      // Null returns null, not an empty string.
      if (value == null)
      {
        return (string)value;
      }

      return ((string)value).ToUpper();
    }
    #endregion
  }
}

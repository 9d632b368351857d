/*
 * Formatter that substitutes Value when the field is null or an empty string, and otherwise
 * returns the string unchanged.
 */
namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;

  #endregion

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
  public class NullOrEmptyFillerFormatter : BaseFormattingAttribute
  {
    #region Constructors

    public NullOrEmptyFillerFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Properties

    #region Value

    private string _Value;

    public string Value
    {
      get { return _Value; }
      set
      {
        OnPropertyChanged(() => Value, Value, Value == value, value);
        _Value = value;
      }
    }

    #endregion

    #endregion

    #region Methods

    public override string Execute(object value,
      string fieldName)
    {
      // The value must be null or a string, because any other type makes these casts throw
      // InvalidCastException.
      if ((value == null) || (((string)value).Length == 0))
      {
        // Value may itself be null, and in that case null is returned.
        value = _Value;
      }

      return (string)value;
    }

    #endregion
  }
}

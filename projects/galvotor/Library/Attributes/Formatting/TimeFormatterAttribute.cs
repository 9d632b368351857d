/*
 * Formatter that writes a value as the text of a TimeSpan.FromSeconds call. Format is placed
 * inside the parentheses and acts as the composite format for the value.
 */
namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;
  using System.Globalization;

  #endregion

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
  public class TimeFormatterAttribute : BaseFormattingAttribute
  {
    #region Constructors

    public TimeFormatterAttribute([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Properties

    #region Format

    private string _Format;

    public string Format
    {
      get { return _Format; }
      set
      {
        OnPropertyChanged(() => Format, Format, Format == value, value);
        _Format = value;
      }
    }

    #endregion

    #endregion

    #region Methods

    /// <summary>
    ///   Executes this instance.
    /// </summary>
    public override string Execute(object value,
      string fieldName)
    {
      // Format supplies the placeholder, for example {0}. With Format "{0}" and the value 90, the
      // result is TimeSpan.FromSeconds(90), formatted with the invariant culture.
      return string.Format(CultureInfo.InvariantCulture, "TimeSpan.FromSeconds(" + string.Format("{0}", Format) + ")", value);
    }
    #endregion
  }
}

/*
 * Formatter that wraps a value in double quotes, or writes it bare when Active is false. A null
 * value yields NullValue only when UpdateProperty contains "NullValue". The base class adds names
 * to that list from setters through OnPropertyChanged, or through AddToUpdateList.
 */
namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;

  #endregion

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
  public class QuotesAroundFieldAttribute : BaseFormattingAttribute
  {
    #region Constructors

    public QuotesAroundFieldAttribute([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Properties

    #region Active

    private bool _Active = true;

    public bool Active
    {
      get { return _Active; }
      set
      {
        OnPropertyChanged(() => Active, Active, Active == value, value);
        _Active = value;
      }
    }

    #endregion

    #region NullValue

    private string _NullValue;

    public string NullValue
    {
      get { return _NullValue; }
      set
      {
        OnPropertyChanged(() => NullValue, NullValue, NullValue == value, value);
        _NullValue = value;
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
      // When that name is not recorded, a null value formats as empty text, which gives "" when
      // Active is true.
      if ((value == null) && UpdateProperty.Contains("NullValue"))
      {
        return _NullValue;
      }
      else
      {
        if (Active)
        {
          // Example: the value 42 becomes "42", with the quote characters included in the string.
          return string.Format("\"{0}\"",
            value);
        }
        else
        {
          return string.Format("{0}",
            value);
        }
      }
    }
    #endregion
  }
}

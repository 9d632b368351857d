/*
 * Formatter that applies a list of substring replacements to a value's ToString text, pairing
 * CharacterToReplace[i] with CharacterToReplaceWith[i]. The pairs run in array order on the
 * running result. A null value yields NullValue when that name is in UpdateProperty, and an empty
 * string otherwise.
 */
namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;
  using System.Linq;

  #endregion

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
  public class ReplaceFormatter : BaseFormattingAttribute
  {
    #region Constructors

    public ReplaceFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Properties

    #region CharacterToReplace

    private string[] _CharacterToReplace;

    public string[] CharacterToReplace
    {
      get { return _CharacterToReplace; }
      set
      {
        OnPropertyChanged(() => CharacterToReplace, CharacterToReplace, CharacterToReplace == value, value);
        _CharacterToReplace = value;
      }
    }

    #endregion

    #region CharacterToReplaceWith

    private string[] _CharacterToReplaceWith;

    public string[] CharacterToReplaceWith
    {
      get { return _CharacterToReplaceWith; }
      set
      {
        OnPropertyChanged(() => CharacterToReplaceWith, CharacterToReplaceWith, CharacterToReplaceWith == value, value);
        _CharacterToReplaceWith = value;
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
      string returnValue = string.Empty;
      if (value != null)
      {
        returnValue = value.ToString();
        // Replacements run only when both arrays have the same nonzero length; otherwise the text
        // is returned unchanged. Both arrays must be assigned, because Count() on a null array
        // throws.
        if ((CharacterToReplace.Count() == CharacterToReplaceWith.Count()) && (CharacterToReplace.Count() > 0))
        {
          for (int i = 0; i < CharacterToReplace.Count(); i++)
          {
            string search = null;
            string replace = null;
            // Null or empty search strings are skipped, and a null replacement deletes the
            // matches.
            if (!string.IsNullOrEmpty(CharacterToReplace[i]))
            {
              search = CharacterToReplace[i];
              replace = CharacterToReplaceWith[i];

              // Each pair sees the results of earlier pairs. For example, {",", "."} replaced with
              // {".", ","} turns "1,5" into "1.5" and then back into "1,5".
              returnValue = returnValue.Replace(search,
                replace);
            }
          }
        }
      }
      else
      {
        if (UpdateProperty.Contains("NullValue"))
        {
          return _NullValue;
        }
      }

      return returnValue;
    }
    #endregion
  }
}

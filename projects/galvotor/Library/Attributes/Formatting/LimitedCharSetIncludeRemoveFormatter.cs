/*
 * Formatter that keeps only the characters listed in CharSet and deletes the rest. Setting CharSet
 * compiles a switch into a char-to-bool predicate that is true for listed characters. Execute
 * copies only the characters the predicate accepts. Non-string values pass through as their
 * ToString result, and null stays null.
 */
namespace galvotor.Library.Attributes.Formatting
{
  #region Using Directives

  using Interfaces;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;

  #endregion

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public class LimitedCharSetIncludeRemoveFormatter : BaseFormattingAttribute
  {
    #region Constructors

    /// <summary>
    /// When no order is passed, the compiler supplies the line number where the attribute is
    /// applied.
    /// </summary>
    public LimitedCharSetIncludeRemoveFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Properties

    #region LimitedCharSetFormatter

    private string _CharSet;
    /// <summary>
    /// Null until CharSet is assigned, and Execute then drops every character and returns an empty
    /// string.
    /// </summary>
    private Func<char, bool> _CharSetCheckFunc;
    /// <summary>
    /// Holds the last compiled set, so assigning an equal string does not recompile.
    /// </summary>
    private string lastCharSet;

    public string CharSet
    {
      get { return _CharSet; }
      set
      {
        OnPropertyChanged(() => CharSet, CharSet, CharSet == value, value);
        _CharSet = value;

        if ((_CharSet != null) && _CharSet.Any())
        {
          if (lastCharSet != _CharSet)
          {
            ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
            List<Expression> chars = new List<Expression>();
            foreach (var letter in value)
            {
              chars.Add(Expression.Constant(letter));
            }

            // Create the switch case
            var switchCase = Expression.SwitchCase(Expression.Constant(true), chars.ToArray());

            // Create the entire switch expression
            var switchExp = Expression.Switch(inputLetter, Expression.Constant(false), switchCase);
            _CharSetCheckFunc = Expression.Lambda<Func<char, bool>>(switchExp, inputLetter).Compile();
            lastCharSet = _CharSet;
          }
        }
        else
        {
          // A null or empty CharSet accepts nothing, so every string becomes empty. In the same
          // case LimitedCharSetIncludeReplaceFormatter leaves the text unchanged.
          ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
          _CharSetCheckFunc = Expression.Lambda<Func<char, bool>>(Expression.Constant(false), inputLetter).Compile();
          lastCharSet = _CharSet;
        }
      }
    }

    #endregion

    #endregion

    #region Interface Implementations

    #region IFormattingAttribute

    /// <summary>
    ///   Executes this instance.
    /// </summary>
    public override unsafe string Execute(object value,
      string fieldName)
    {
      if (value != null)
      {
        switch (value)
        {
          case string final:
            {
              char[] buffer = new char[final.Length];
              int length = 0;

              foreach (char symbol in final)
              {
                // Example: with CharSet "0123456789", the input "a1-b2" becomes "12".
                if (_CharSetCheckFunc != null && _CharSetCheckFunc(symbol))
                {
                  buffer[length++] = symbol;
                }
              }

              return new string(buffer, 0, length);
            }
        }
      }

      return value?.ToString() ?? null;
    }

    #endregion

    #endregion
  }
}

/*
 * Formatter that deletes every character listed in CharSet from a string value. Setting CharSet
 * compiles a switch expression into a char-to-bool predicate that is false for listed characters
 * and true for all others. Execute then keeps only the characters the predicate accepts. Values
 * that are not strings pass through as their ToString result, and null stays null.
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
  public class LimitedCharSetExcludeRemoveFormatter : BaseFormattingAttribute
  {
    #region Constructors

    /// <summary>
    /// When no order is passed, the compiler fills it with the line number where the attribute is
    /// applied, so attributes further down get a larger Order.
    /// </summary>
    public LimitedCharSetExcludeRemoveFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion

    #region Properties

    #region LimitedCharSetFormatter

    private string _CharSet;
    /// <summary>
    /// Stays null until CharSet is first assigned, and Execute then keeps every character.
    /// </summary>
    private Func<char, bool> _CharSetCheckFunc;
    /// <summary>
    /// Remembers the set the predicate was compiled from, so assigning an equal string again skips
    /// recompiling.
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
            var switchCase = Expression.SwitchCase(Expression.Constant(false), chars.ToArray());

            // Create the entire switch expression
            var switchExp = Expression.Switch(inputLetter, Expression.Constant(true), switchCase);
            _CharSetCheckFunc = Expression.Lambda<Func<char, bool>>(switchExp, inputLetter).Compile();
            lastCharSet = _CharSet;
          }
        }
        else
        {
          // A null or empty CharSet yields a predicate that accepts every character, so nothing is
          // removed.
          ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
          _CharSetCheckFunc = Expression.Lambda<Func<char, bool>>(Expression.Constant(true), inputLetter).Compile();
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
                // Example: with CharSet "-/", the input "12-34/5" becomes "12345".
                if (_CharSetCheckFunc == null || _CharSetCheckFunc(symbol))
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

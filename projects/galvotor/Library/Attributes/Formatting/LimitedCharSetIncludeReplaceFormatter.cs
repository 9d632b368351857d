/*
 * Formatter that keeps the characters listed in CharSet and replaces every other character with
 * ReplaceChar. Each setter stores its value and calls GenerateCharFunct. That method compiles a
 * char-to-char switch that returns listed characters unchanged and ReplaceChar for anything else.
 * Execute maps every character of a string through that function, so the length is preserved.
 * Non-string values become their ToString result, and null stays null.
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
  public class LimitedCharSetIncludeReplaceFormatter : BaseFormattingAttribute
  {
    #region Constructors

    public LimitedCharSetIncludeReplaceFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
      // Starts with the identity function, so Execute never calls a null delegate.
      GenerateCharFunct();
    }

    #endregion

    #region Properties

    #region LimitedCharSetFormatter

    private string _CharSet;
    private string lastCharSet;
    private Func<char, char> _CharSetCheckFunc;
    /// <summary>
    /// ReplaceChar is '?' unless it is set explicitly.
    /// </summary>
    private char _ReplaceChar = '?';
    private char lastReplaceChar;

    public char ReplaceChar
    {
      get { return _ReplaceChar; }
      set
      {
        OnPropertyChanged(() => ReplaceChar, ReplaceChar, ReplaceChar == value, value);
        _ReplaceChar = value;

        GenerateCharFunct();
      }
    }

    public string CharSet
    {
      get { return _CharSet; }
      set
      {
        OnPropertyChanged(() => CharSet, CharSet, CharSet == value, value);
        _CharSet = value;

        GenerateCharFunct();
      }
    }

    /// <summary>
    /// Called from the constructor and from both setters, so the function always matches the
    /// current CharSet and ReplaceChar.
    /// </summary>
    private void GenerateCharFunct()
    {
      if ((_CharSet != null) && _CharSet.Any())
      {
        // Skips recompiling when neither CharSet nor ReplaceChar has changed since the last build.
        if ((lastCharSet != _CharSet) || (lastReplaceChar != _ReplaceChar))
        {
          ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
          List<Expression> chars = new List<Expression>();
          foreach (var letter in _CharSet)
          {
            chars.Add(Expression.Constant(letter));
          }

          // Create the switch case
          var switchCase = Expression.SwitchCase(inputLetter, chars.ToArray());

          // Create the entire switch expression
          var switchExp = Expression.Switch(inputLetter, Expression.Constant(ReplaceChar), switchCase);
          _CharSetCheckFunc = Expression.Lambda<Func<char, char>>(switchExp, inputLetter).Compile();
          lastCharSet = _CharSet;
          lastReplaceChar = _ReplaceChar;
        }
      }
      else
      {
        // A null or empty CharSet leaves every character as it is.
        ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
        _CharSetCheckFunc = Expression.Lambda<Func<char, char>>(inputLetter, inputLetter).Compile();
        lastCharSet = _CharSet;
        lastReplaceChar = _ReplaceChar;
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
                // Example: CharSet "0123456789" with the default '?' turns "a1b2" into "?1?2".
                buffer[length++] = _CharSetCheckFunc(symbol);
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

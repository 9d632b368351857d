/*
 * Formatter that swaps each listed character for ReplaceChar and leaves every other character
 * alone. The listed characters come from CharSet plus the code points in Chars. Each setter stores
 * its value and calls GenerateCharFunct, which compiles a char-to-char switch that maps listed
 * characters to ReplaceChar and any other character to itself. Execute runs every character of a
 * string through that function. Non-string values become their ToString result, and null stays
 * null.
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
  public class LimitedCharSetExcludeReplaceFormatter : BaseFormattingAttribute
  {
    #region Constructors

    public LimitedCharSetExcludeReplaceFormatter([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
      // Builds the identity function up front, so Execute has a function to call even if no
      // property is ever set.
      GenerateCharFunct();
    }

    #endregion

    #region Properties

    #region LimitedCharSetFormatter

    private string _CharSet;
    private string lastCharSet;
    private int[] _Chars;
    private int[] lastChars;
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
    /// Code points that are added to the CharSet characters when the function is built.
    /// </summary>
    public int[] Chars
    {
      get { return _Chars; }
      set
      {
        OnPropertyChanged(() => Chars, Chars, Chars == value, value);
        _Chars = value;

        GenerateCharFunct();
      }
    }

    /// <summary>
    /// Rebuilds only when CharSet, ReplaceChar or the Chars array differ from the last build. The
    /// array is compared by reference, so only assigning a different array triggers a rebuild.
    /// </summary>
    private void GenerateCharFunct()
    {
      if (((_CharSet != null) && _CharSet.Any()) || ((_Chars != null) && _Chars.Any()))
      {
        if ((lastCharSet != _CharSet) || (lastReplaceChar != _ReplaceChar) || (lastChars != _Chars))
        {
          ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
          List<Expression> chars = new List<Expression>();
          if ((_CharSet != null) && _CharSet.Any())
          {
            foreach (var letter in _CharSet)
            {
              chars.Add(Expression.Constant(letter));
            }
          }

          if ((_Chars != null) && (_Chars.Any()))
          {
            foreach (int @char in _Chars)
            {
              // Convert.ToChar throws OverflowException for values below 0 or above 65535.
              var letter = Convert.ToChar(@char);
              if (!chars.Contains(Expression.Constant(letter)))
              {
                chars.Add(Expression.Constant(letter));
              }
            }
          }

          // Create the switch case
          var switchCase = Expression.SwitchCase(Expression.Constant(ReplaceChar), chars.ToArray());

          // Create the entire switch expression
          var switchExp = Expression.Switch(inputLetter, inputLetter, switchCase);
          _CharSetCheckFunc = Expression.Lambda<Func<char, char>>(switchExp, inputLetter).Compile();
          lastCharSet = _CharSet;
          lastReplaceChar = _ReplaceChar;
          lastChars = _Chars;
        }
      }
      else
      {
        // When neither CharSet nor Chars is given, every character maps to itself.
        ParameterExpression inputLetter = Expression.Parameter(typeof(char), "inputLetter");
        _CharSetCheckFunc = Expression.Lambda<Func<char, char>>(inputLetter, inputLetter).Compile();
        lastCharSet = _CharSet;
        lastReplaceChar = _ReplaceChar;
        lastChars = _Chars;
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
                // Example: CharSet "ab" with ReplaceChar '*' turns "cab" into "c**"; the output is
                // always as long as the input.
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

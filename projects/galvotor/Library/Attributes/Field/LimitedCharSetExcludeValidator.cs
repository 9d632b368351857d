/*
 * Flags the first character of a string field value that belongs to an excluded set. The set comes
 * from two sources: the CharSet string and the Chars array of character codes. Each property
 * setter calls excludeExpression, which compiles both sources into one switch-based Func<char,
 * bool> cached in excludeList. Execute walks the value with that function and, on the first
 * excluded character, records a ResultInfo carrying a readable form of the set and the offending
 * character. GetResult later formats those parameters into a localized message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.CodeDom.Compiler;
using System.Security.Cryptography;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Helpers;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace galvotor.Library.Attributes.Field
{
    ///<summary>
    /// Validator attribute which enforces that a field contains none of the characters listed in the passed string and/or character set
    ///</summary>
    [LanguageDisplayName("Limited char set rules not followed")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class LimitedCharSetExcludeValidator : BaseValidationAttribute
    {
        #region Properties

        /// <summary>
        /// Compiled predicate that returns false for an excluded character and true for any other,
        /// so Execute treats a false answer as a failure. It stays null until CharSet or Chars is
        /// assigned.
        /// </summary>
        Func<char, bool> excludeList;

        private string _charSet;
        /// <summary>
        /// Excluded character set
        /// </summary>
        public string CharSet
        {
            get
            {
                return _charSet;
            }
            set
            {
                OnPropertyChanged(() => this.CharSet, _charSet, (_charSet == value), value);
                _charSet = value;
                // Rebuilding here keeps excludeList in step with the new value. The Chars setter
                // makes the same call, so assigning both properties in either order ends with one
                // function covering both sources.
                excludeExpression();
            }
        }

        /// <summary>
        /// These hold the CharSet and Chars values behind the last compiled function, so
        /// recompiling is skipped when neither has changed. Strings compare by value, but the array
        /// compares by reference, so changing elements inside the same Chars array does not trigger
        /// a rebuild.
        /// </summary>
        string oldCharSet;
        int[] oldChars;
        private void excludeExpression()
        {
            if ((CharSet != null && CharSet.Any()) || (Chars != null && Chars.Any()))
            {
                if (oldCharSet != CharSet || oldChars != Chars)
                {
                    var ch = Expression.Parameter(typeof(char), "ch");

                    var match = new List<Expression>();
                    if (CharSet != null && CharSet.Any())
                    {
                        foreach (var current in CharSet)
                        {
                            match.Add(Expression.Constant(current));
                        }
                    }
                    if (Chars != null && Chars.Any())
                    {
                        foreach (var current in Chars)
                        {
                            if (!match.Contains(Expression.Constant((char)current)))
                            {
                                // Each code is cast to char, so it is read as a UTF-16 code unit.
                                match.Add(Expression.Constant((char)current));
                            }
                        }
                    }
                    // One switch case maps every listed character to false, and the default maps
                    // all others to true. For example, with CharSet "<>" and Chars {9}, the
                    // function returns false for '<', '>' and tab, and true for 'a'.
                    var c = Expression.SwitchCase(Expression.Constant(false), match.ToArray());
                    var expr = Expression.Switch(ch, Expression.Constant(true), c);

                    excludeList = Expression.Lambda<Func<char, bool>>(expr, new[] { ch }).Compile();
                    oldCharSet = CharSet;
                    oldChars = Chars;
                }
            }
            else
            {
                // With no characters in either source, the function returns false for every input.
                // Execute's null check on both properties keeps it from running when neither has
                // been set.
                var ch = Expression.Parameter(typeof(char), "ch");
                excludeList = Expression.Lambda<Func<char, bool>>(Expression.Constant(false), new[] { ch }).Compile();
                oldCharSet = CharSet;
                oldChars = Chars;
            }
        }

        private int[] _chars;
        /// <summary>
        /// Excluded character ascii decimal values
        /// </summary>
        public int[] Chars
        {
            get
            {
                return _chars;
            }
            set
            {
                OnPropertyChanged(() => this.Chars, _chars, (_chars == value), value);
                _chars = value;
                excludeExpression();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"></param>
        public LimitedCharSetExcludeValidator([CallerLineNumber] int order = 0)
            : base()
        {
            Order = order;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public LimitedCharSetExcludeValidator(SeverityEnum severity, [CallerLineNumber] int order = 0)
            : base()
        {
            Severity = severity;
            Order = order;
        }

        #endregion

        /// <summary>
        /// Executes the validator; causes a result for the first character encountered in form field which is specified in the passed Character Set
        /// </summary>
        /// <param name="source">Byref SourceFieldDescription</param>
        /// <returns>ResultInfoWrapper with ResultInfo describing any result</returns>
        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            BaseResultInfoWrapper outerResult = new BaseResultInfoWrapper();
            if (source != null && source.Value != null)
            {
                // Checking is skipped when both sources are null, which is also the case in which
                // excludeList may never have been built.
                if (CharSet != null || Chars != null)
                {
                    // The value must be a string; any other boxed type makes this cast throw
                    // InvalidCastException.
                    string sourceValue = (string)source.Value;
                    for (int i = 0; i < sourceValue.Length; i++)
                    {
                        if (!excludeList.Invoke(sourceValue[i]))
                        {
                            ResultInfo result = new ResultInfo();
                            result.Severity = this.Severity;
                            string charSet = string.Empty;
                            charSet = CharSet;
                            // Builds the set's display text: CharSet followed by each code padded
                            // to four digits. For example, CharSet "<>" with Chars {9, 127} gives
                            // "<> 0009 0127"; when CharSet is null, the text starts with the
                            // space.
                            if (Chars != null)
                            {
                                foreach (var arr in Chars)
                                {
                                    charSet += " " + arr.ToString().PadLeft(4, '0');
                                }
                            }
                            string res = string.Empty;
                            res = sourceValue[i].ToString();
                            // Appends the character's numeric code, so '<' becomes "<[60]".
                            res += "[" + ((int)sourceValue[i]).ToString() + "]";
                            // The stored order is set text, then character; GetResult reads them
                            // back in reverse when formatting.
                            result.Parameters = new List<object>() { charSet, res };
                            result.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                            result.ResultType = GetType();
                            result.ResultMethod = ReflectionHelper.GetMethodInfo(delegate (ResultInfo resultInfo) { return GetResult(resultInfo); });
                            outerResult.ListOfResultInfo.Add(result);
                            // Only the first excluded character is reported, so a value containing
                            // several still yields a single result.
                            break;
                        }
                    }
                }
            }
            return outerResult;

        }
        /// <summary>
        /// Builds string from LanguageItems to describe the result
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static ILocalizedString GetResult(ResultInfo result)
        {
            // Takes the first field of the first source list, which matches the single-field list
            // that Execute builds.
            SourceFieldDescription sourceField = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            return LocalizedString.Format<LanguageItems>(r => r.LimitCharSetExclusionFailed, LocalizedStringHelper.GetPropertyPathWithRootType(sourceField.PropertyList), result?.Parameters[1], result?.Parameters[0], sourceField.Value);
        }
    }
}

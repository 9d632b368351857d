/*
 * Flags the first character of a string field value that is not in an allowed set. The CharSet
 * setter compiles the allowed characters into a switch-based Func<char, bool> held in includeList
 * and remembers the compiled string in oldCharSet. Execute walks the value with that function and
 * records a ResultInfo for the first character outside the set. GetResult builds the localized
 * message from that result's parameters.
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
    /// Validator attribute which enforces that a form field is composed only of exclusively the characters listed in the passed character set
    ///</summary>
    [LanguageDisplayName("Limited char set rules not followed")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class LimitedCharSetIncludeValidator : BaseValidationAttribute
    {
        #region Properties

        private string _charSet;
        /// <summary>
        /// Allowed character set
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
                // Recompiles only for a non-empty string that differs from the last compiled one.
                // Assigning null or an empty string leaves the previous function and oldCharSet in
                // place.
                if (_charSet != null && _charSet.Any() && oldCharSet != _charSet)
                {
                    var ch = Expression.Parameter(typeof(char), "ch");
                    var match = new List<Expression>();

                    foreach (var current in value)
                    {
                        match.Add(Expression.Constant(current));
                    }
                    // Every listed character maps to true and the default maps to false. For
                    // example, with CharSet "abc" the function returns true for 'b' and false for
                    // 'd'.
                    var c = Expression.SwitchCase(Expression.Constant(true), match.ToArray());
                    var expr = Expression.Switch(ch, Expression.Constant(false), c);
                    includeList = Expression.Lambda<Func<char, bool>>(expr, new[] { ch }).Compile();
                    oldCharSet = _charSet;
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"></param>
        public LimitedCharSetIncludeValidator([CallerLineNumber] int order = 0)
            : base()
        {
            Order = order;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public LimitedCharSetIncludeValidator(SeverityEnum severity, [CallerLineNumber] int order = 0)
            : base()
        {
            Severity = severity;
            Order = order;
        }

        #endregion
        /// <summary>
        /// Holds the CharSet last compiled into includeList; this is what Execute reports as the
        /// allowed set, and it can differ from CharSet after a null or empty assignment.
        /// </summary>
        string oldCharSet;

        /// <summary>
        /// Allowed-character predicate, assigned only by the CharSet setter. CharSet must therefore
        /// have been given a non-empty string before Execute receives a non-empty value.
        /// </summary>
        Func<char, bool> includeList;
        /// <summary>
        /// Executes the validator; causes a result for the first character encountered in form field value which is not specified in the passed Character Set
        /// </summary>
        /// <param name="source">Byref SourceFieldDescription</param>
        /// <returns>ResultInfoWrapper with ResultInfo describing any result</returns>
        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            BaseResultInfoWrapper outerResult = new BaseResultInfoWrapper();
            if (source != null && source.Value != null)
            {
                // The cast requires a string value. An empty string runs no iterations and
                // produces no result.
                string sourceValue = (string)source.Value;
                for (int i = 0; i < sourceValue.Length; i++)
                {
                    if (!includeList.Invoke(sourceValue[i]))
                    {
                        ResultInfo result = new ResultInfo();
                        result.Severity = Severity;
                        // The offending character is stored as a boxed char without its numeric
                        // code, and GetResult passes it before the set text.
                        result.Parameters = new List<object>() { oldCharSet, sourceValue[i] };
                        result.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                        result.ResultType = GetType();
                        result.ResultMethod = ReflectionHelper.GetMethodInfo(delegate (ResultInfo resultInfo) { return GetResult(resultInfo); });
                        outerResult.ListOfResultInfo.Add(result);
                        // Stops at the first disallowed character, so at most one result is
                        // returned.
                        break;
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
            // Takes the first field of the first source list, matching the single-field list built
            // by Execute.
            SourceFieldDescription sourceField = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            return LocalizedString.Format<LanguageItems>(r => r.LimitCharSetIncludeFailed, LocalizedStringHelper.GetPropertyPathWithRootType(sourceField.PropertyList), result?.Parameters[1], result?.Parameters[0], sourceField.Value);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using System.Runtime.CompilerServices;

namespace galvotor.Library.Attributes.Field
{
    ///<summary>
    /// Very similar to the NumericCannotBeEqaulTo attribute, but with a value of zero
    ///</summary>
    [LanguageDisplayName("Numeric value cannot not be zero")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NumericCannotBeZeroAttribute : BaseValidationAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"></param>
        public NumericCannotBeZeroAttribute([CallerLineNumber] int order = 0)
            : base()
        {
            Order = order;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public NumericCannotBeZeroAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        /// <summary>
        /// Executes the validator
        /// </summary>
        /// <param name="source">Byref SourceFieldDescription</param>
        /// <returns>ResultInfoWrapper with ResultInfo describing any result</returns>
        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            BaseResultInfoWrapper outerResult = new BaseResultInfoWrapper();
            bool isError = false;
            // A null source is reported as an error.
            if (source == null)
            {
                isError = true;
            }
            else
            {
                // The boxed value may be any numeric type; it is converted to decimal. A
                // null Value is not treated as zero.
                if (source.Value != null && Convert.ToDecimal(source.Value) == 0)
                {
                    isError = true;
                }
            }
            if (isError)
            {
                ResultInfo result = new ResultInfo();
                result.Severity = this.Severity;
                result.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                result.ResultType = GetType();
                result.ResultMethod = ReflectionHelper.GetMethodInfo(delegate (ResultInfo resultInfo) { return GetResult(resultInfo); });
                outerResult.ListOfResultInfo.Add(result);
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
            // Always returns null, so there is no localized message.
            return null;
        }
    }
}

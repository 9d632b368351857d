using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Helpers;

namespace galvotor.Library.Attributes.Field
{
    ///<summary>
    /// Validator attribute which enforces that a form field is empty
    ///</summary>
    [LanguageDisplayName("Generic error")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class MustBeEmpty : BaseValidationAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"></param>
        public MustBeEmpty([CallerLineNumber] int order = 0)
            : base()
        {
            Order = order;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public MustBeEmpty(SeverityEnum severity, [CallerLineNumber] int order = 0)
            : base()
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
            // Null and the empty string both pass. Any value whose ToString is non-empty fails, so
            // the number 0 fails because its text is "0".
            if (source != null && source.Value != null && !string.IsNullOrEmpty(source.Value.ToString()))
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
            // No message is produced, so callers rendering this result receive null.
            return null;
        }
    }
}

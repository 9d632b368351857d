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
using System.Runtime.CompilerServices;

namespace galvotor.Library.Attributes.Field
{
    ///<summary>
    /// Validator attribute which applies a minimum field length
    ///</summary>
    [LanguageDisplayName("Minimum field Length")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class FieldLengthMinAttribute : BaseValidationAttribute
    {
        #region Properties

        private int _length;
        /// <summary>
        /// Length of the field
        /// </summary>
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                // The previous length is passed to OnPropertyChanged before the assignment.
                OnPropertyChanged(() => this.Length, _length, (_length == value), value);
                _length = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"></param>
        public FieldLengthMinAttribute([CallerLineNumber] int order = 0)
            : base()
        {
            Order = order;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="length"></param>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public FieldLengthMinAttribute(int length, SeverityEnum severity, [CallerLineNumber] int order = 0)
            : base()
        {
            Length = length;
            Severity = severity;
            Order = order;
        }

        #endregion

        /// <summary>
        /// Executes the validator. Causes a Result to be created when form field length is less than the Length property value
        /// </summary>
        /// <param name="source">Byref SourceFieldDescription</param>
        /// <returns>ResultInfoWrapper with ResultInfo describing any result</returns>
        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            BaseResultInfoWrapper outerResult = new BaseResultInfoWrapper();
            // Unlike the maximum check, a null source or null value counts as too short and always
            // fails, even when Length is 0. A source that is null still goes into the result list.
            if (source == null || source.Value == null || source.Value.ToString().Length < this.Length)
            {
                ResultInfo result = new ResultInfo();
                result.Severity = this.Severity;
                // GetResult reads the limit from Parameters[0].
                result.Parameters = new List<object>() { Length };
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
            SourceFieldDescription sourceField = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            // If the source was null in Execute, sourceField is null here and PropertyList will
            // throw.
            return LocalizedString.Format<LanguageItems>(r => r.FieldLengthMinFailed, LocalizedStringHelper.GetPropertyPathWithRootType(sourceField.PropertyList), result?.Parameters[0], sourceField.Value);
        }
    }
}

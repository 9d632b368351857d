using System;
using System.Runtime.CompilerServices;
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

namespace galvotor.Library.Attributes.Field
{
    ///<summary>
    /// Validator attribute which applies a maximum field length
    ///</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LanguageDisplayName("Maximum field Length")]
    public class FieldLengthMaxAttribute : BaseValidationAttribute, ISupportsLengthAttributeProperty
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
                // OnPropertyChanged receives the old value and an "unchanged" flag before the
                // field is overwritten, so it still sees the previous length.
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
        public FieldLengthMaxAttribute([CallerLineNumber] int order = 0)
            : base()
        {
            // With CallerLineNumber the order defaults to the source line where the attribute is
            // applied, so validators declared higher up get a lower Order.
            Order = order;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public FieldLengthMaxAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0) : base()
        {
            Severity = severity;
            Order = order;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public FieldLengthMaxAttribute(int value, SeverityEnum severity, [CallerLineNumber] int order = 0)
            : base()
        {
            Length = value;
            Severity = severity;
            Order = order;
        }

        #endregion

        /// <summary>
        /// Executes the validator. Causes a Result to be created when form field length exceeds the Length property value
        /// </summary>
        /// <param name="source">Byref SourceFieldDescription</param>
        /// <returns>ResultInfoWrapper with ResultInfo describing any result</returns>
        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            BaseResultInfoWrapper outerResult = new BaseResultInfoWrapper();
            // A null source or null value never fails here; the maximum only applies to text that
            // exists. The comparison uses ToString, so a non-string value is measured by its text
            // form, e.g. 12345 has length 5.
            if (source != null && source.Value != null && source.Value.ToString().Length > this.Length)
            {
                ResultInfo result = new ResultInfo();
                result.Severity = this.Severity;
                // Parameters[0] holds the limit, and GetResult reads it back by that index for the
                // message.
                result.Parameters = new List<object>() { Length };
                result.SourceDescriptionList = new List<List<SourceFieldDescription>>{ new List<SourceFieldDescription> { source } };
                result.ResultType = GetType();
                // The result stores the method that renders it instead of the text itself, so the
                // message is built later from the stored parameters.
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
            // The null-conditional chain can still yield null, and sourceField.PropertyList would
            // then throw, so the result must carry at least one source.
            SourceFieldDescription sourceField = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            // Arguments are the property path, the limit, then the offending value, in the order
            // the FieldLengthMaxFailed text expects them.
            return LocalizedString.Format<LanguageItems>(r => r.FieldLengthMaxFailed, LocalizedStringHelper.GetPropertyPathWithRootType(sourceField.PropertyList), result?.Parameters[0], sourceField.Value);
        }
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Helpers;
using galvotor.Library.Generics;
using galvotor.Library.Attributes.Interfaces;

namespace galvotor.Library.Attributes.Field
{
    ///<summary>
    /// Validation attribute to ensure that the value of the double is not equal to the value supplied in the constructor
    ///</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LanguageDisplayName("Numeric value cannot be equal to the specified value")]
    public class NumericCannotBeEqualToAttribute : BaseValidationAttribute
    {
        #region Properties

        double _value;
        /// <summary>
        /// Value to compare
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                OnPropertyChanged(() => this.Value, _value, (_value == value), value);
                _value = value;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order"></param>
        public NumericCannotBeEqualToAttribute([CallerLineNumber] int order = 0)
            : base()
        {
            Order = order;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="order"></param>
        public NumericCannotBeEqualToAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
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
        public NumericCannotBeEqualToAttribute(double value, SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
            // Setting the backing field directly skips OnPropertyChanged for the initial value,
            // unlike assigning through the Value property.
            _value = value;
        }

        #endregion

        /// <summary>
        /// Executes the validator; causes a result to be created when the form field is equal to the Value property of this attribute
        /// </summary>
        /// <param name="source">Byref SourceFieldDescription</param>
        /// <returns>ResultInfoWrapper with ResultInfo describing any result</returns>
        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            BaseResultInfoWrapper outerResult = new BaseResultInfoWrapper();
            bool isError = false;
            // A null source always counts as an error.
            if (source == null)
            {
                isError = true;
            }
            else
            {
                // The boxed value is converted to decimal, so a boxed double, int or decimal
                // compares by value; a null Value equals no number. Casting Value to decimal throws OverflowException for
                // NaN, infinity or magnitudes beyond the decimal range.
                if (source.Value != null && Convert.ToDecimal(source.Value) == (decimal)Value)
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
            // No message text is produced for this result.
            return null;
        }
    }
}

/*
 * Rule requiring the string form of a value to have exactly Length characters; several may sit on
 * one member, since AllowMultiple is true. Length reports each set through OnPropertyChanged,
 * Execute records Length as the only parameter on failure, and GetResult builds the localized
 * FieldLengthExactFailed message from the property path, that length and the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using galvotor.Library.Language.Helpers;
using JetBrains.Annotations;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Attributes.Field
{
    [LanguageDisplayName("Exact field Length")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class FieldLengthExactAttribute : BaseValidationAttribute, ISupportsLengthAttributeProperty
    {
        /// <summary>
        /// Length stays 0 here, so only values whose string form is empty pass.
        /// </summary>
        public FieldLengthExactAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
        public FieldLengthExactAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        /// <summary>
        /// Length goes through its setter, raising a change notification from 0 to the given value.
        /// </summary>
        public FieldLengthExactAttribute(int value, SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Length = value;
            Severity = severity;
            Order = order;
        }

        private int m_Length;

        public int Length
        {
            get => m_Length;
            set
            {
                // Called before the store, so Length still returns the old value here.
                OnPropertyChanged(() => Length, Length, Length == value, value);
                m_Length = value;
            }
        }

        public override BaseResultInfoWrapper Execute([NotNull] SourceFieldDescription source)
        {
            BaseResultInfoWrapper result = new BaseResultInfoWrapper();

            // Null fails whatever Length is. With Length 5, "12345" passes, while 42 fails because
            // "42" has 2 characters.
            if (source?.Value == null || source.Value.ToString().Length != Length)
            {
                ResultInfo resultInfo = new ResultInfo();
                resultInfo.Severity = Severity;
                // GetResult reads this length back from index 0.
                resultInfo.Parameters = new List<object>{Length};
                resultInfo.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                resultInfo.ResultType = GetType();
                resultInfo.ResultMethod = ReflectionHelper.GetMethodInfo((Func<ResultInfo,ILocalizedString>) GetResult);

                result.ListOfResultInfo.Add(resultInfo);
            }

            return result;
        }

        [LanguageAction("FieldLengthExactFailed","Value", Args = new object[] { "PropertyList", "Parameters", "-Self" })]
        public static ILocalizedString GetResult(ResultInfo result)
        {
            // Takes the first source of the first group; a ResultInfo without sources throws at
            // the PropertyList read below.
            SourceFieldDescription sourceFieldDescription = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            // Builds a lambda that reads LanguageItems.FieldLengthExactFailed through its getter
            // for Format.
            ParameterExpression parameter = Expression.Parameter(typeof(LanguageItems));
            return LocalizedString.Format<LanguageItems>(
                Expression.Lambda<Func<LanguageItems, string>>(
                    Expression.Property(parameter, typeof(LanguageItems)
                        .GetMethod("get_FieldLengthExactFailed")
                    ), parameter), LocalizedStringHelper.GetPropertyPathWithRootType(sourceFieldDescription.PropertyList),
                result?.Parameters[0], sourceFieldDescription.Value);
        }

    }
}

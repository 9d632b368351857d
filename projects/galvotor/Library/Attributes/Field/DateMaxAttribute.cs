/*
 * Rule that fails when a DateTime value falls on a later day than a limit given as year, month and
 * day. The limit defaults to the last day DateTimeOffset can hold, so an unconfigured rule never
 * fails. The Year, Month and Day setters report each set through OnPropertyChanged before storing.
 * Execute records the limit as the only parameter, and GetResult later turns the ResultInfo into
 * the localized DateMaxFailed message with the property path, the limit and the value.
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
    [LanguageDisplayName("Maximum date")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DateMaxAttribute : BaseValidationAttribute
    {
        private int m_Year;

        /// <summary>
        /// Defaults go straight to the fields, so no change notification is raised for them.
        /// </summary>
        public DateMaxAttribute([CallerLineNumber] int order = 0)
        {
            m_Year = DateTimeOffset.MaxValue.Year;
            m_Month = DateTimeOffset.MaxValue.Month;
            m_Day = DateTimeOffset.MaxValue.Day;
            Order = order;
        }
        public DateMaxAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            m_Year = DateTimeOffset.MaxValue.Year;
            m_Month = DateTimeOffset.MaxValue.Month;
            m_Day = DateTimeOffset.MaxValue.Day;
            Severity =  severity;
            Order = order;
        }

        /// <summary>
        /// The fields get the defaults first, so each setter below sees the default as the old
        /// value rather than zero.
        /// </summary>
        public DateMaxAttribute(int valueYear, int valueMonth, int valueDay, SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            m_Year = DateTimeOffset.MaxValue.Year;
            m_Month = DateTimeOffset.MaxValue.Month;
            m_Day = DateTimeOffset.MaxValue.Day;
            Year = valueYear;
            Month = valueMonth;
            Day = valueDay;
            Severity =  severity;
            Order = order;
        }

        public int Year
        {
            get => m_Year;
            set
            {
                // Called before the store, so Year still returns the old value here.
                OnPropertyChanged(() => Year, Year, Year == value, value);
                m_Year = value;
            }
        }

        private int m_Month;

        public int Month
        {
            get => m_Month;
            set
            {
                OnPropertyChanged(() => Month, Month, Month == value, value);
                m_Month = value;
            }
        }

        private int m_Day;

        public int Day
        {
            get => m_Day;
            set
            {
                OnPropertyChanged(() => Day, Day, Day == value, value);
                m_Day = value;
            }
        }
        public override BaseResultInfoWrapper Execute([NotNull] SourceFieldDescription source)
        {
            BaseResultInfoWrapper result = new BaseResultInfoWrapper();
            // Built before the null check, so invalid parts such as Month 13 or Day 30 with Month
            // 2 throw ArgumentOutOfRangeException even when the value is null.
            DateTime maximumDateTime = new DateTime(Year, Month, Day);

            if (source?.Value != null)
            {
                // Only the time of day is dropped: with limit day D, 23:59 on D passes and any
                // time on D+1 fails. A value that is not a boxed DateTime throws
                // InvalidCastException.
                if (((DateTime)source.Value).Date > maximumDateTime.Date)
                {
                    ResultInfo resultInfo = new ResultInfo();

                    resultInfo.Severity = Severity;
                    // GetResult reads the limit back from index 0.
                    resultInfo.Parameters = new List<object> { maximumDateTime };
                    resultInfo.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                    resultInfo.ResultType = GetType();
                    resultInfo.ResultMethod = ReflectionHelper.GetMethodInfo((Func<ResultInfo,ILocalizedString>) GetResult);

                    result.ListOfResultInfo.Add(resultInfo);
                }
            }

            return result;
        }

        [LanguageAction("DateMaxFailed","Value", Args = new object[] { "PropertyList", "Parameters", "-Self" })]
        public static ILocalizedString GetResult(ResultInfo result)
        {
            // Takes the first source of the first group; a ResultInfo without sources makes the
            // PropertyList read below throw.
            SourceFieldDescription sourceFieldDescription = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            // Builds a lambda that reads LanguageItems.DateMaxFailed through its getter, so Format
            // receives the message property as an expression.
            ParameterExpression parameter = Expression.Parameter(typeof(LanguageItems));
            return LocalizedString.Format<LanguageItems>(
                Expression.Lambda<Func<LanguageItems, string>>(
                    Expression.Property(parameter, typeof(LanguageItems)
                        .GetMethod("get_DateMaxFailed")
                    ), parameter), LocalizedStringHelper.GetPropertyPathWithRootType(sourceFieldDescription.PropertyList),
                result?.Parameters[0], sourceFieldDescription.Value);
        }

    }
}

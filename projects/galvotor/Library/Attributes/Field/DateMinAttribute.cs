/*
 * Rule that fails when a DateTime value falls on an earlier day than a limit given as year, month
 * and day. The limit defaults to the first day DateTime can hold, so an unconfigured rule never
 * fails. The Year, Month and Day setters report each set through OnPropertyChanged before storing.
 * Execute records the limit as the only parameter, and GetResult later turns the ResultInfo into
 * the localized DateMinFailed message with the property path, the limit and the value.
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
    [LanguageDisplayName("Minimum date")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DateMinAttribute : BaseValidationAttribute
    {
        private int m_Year;

        /// <summary>
        /// Defaults go straight to the fields, so no change notification is raised for them.
        /// </summary>
        public DateMinAttribute([CallerLineNumber] int order = 0)
        {
            m_Year = DateTime.MinValue.Year;
            m_Month = DateTime.MinValue.Month;
            m_Day = DateTime.MinValue.Day;
            Order = order;
        }
        public DateMinAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            m_Year = DateTime.MinValue.Year;
            m_Month = DateTime.MinValue.Month;
            m_Day = DateTime.MinValue.Day;
            Severity =  severity;
            Order = order;
        }

        /// <summary>
        /// The fields get the defaults first, so each setter below sees the default as the old
        /// value rather than zero.
        /// </summary>
        public DateMinAttribute(int valueYear, int valueMonth, int valueDay, SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            m_Year = DateTime.MinValue.Year;
            m_Month = DateTime.MinValue.Month;
            m_Day = DateTime.MinValue.Day;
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
            DateTime minimumDateTime = new DateTime(Year, Month, Day);

            if (source?.Value != null)
            {
                // Only the time of day is dropped: with limit day D, 00:00 on D passes and 23:59
                // on D-1 fails. A value that is not a boxed DateTime throws InvalidCastException.
                if (((DateTime)source.Value).Date < minimumDateTime.Date)
                {
                    ResultInfo resultInfo = new ResultInfo();

                    resultInfo.Severity = Severity;
                    // GetResult reads the limit back from index 0.
                    resultInfo.Parameters = new List<object> { minimumDateTime };
                    resultInfo.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                    resultInfo.ResultType = GetType();
                    resultInfo.ResultMethod = ReflectionHelper.GetMethodInfo((Func<ResultInfo,ILocalizedString>) GetResult);

                    result.ListOfResultInfo.Add(resultInfo);
                }
            }

            return result;
        }

        [LanguageAction("DateMinFailed","Value", Args = new object[] { "PropertyList", "Parameters", "-Self" })]
        public static ILocalizedString GetResult(ResultInfo result)
        {
            // Takes the first source of the first group; a ResultInfo without sources makes the
            // PropertyList read below throw.
            SourceFieldDescription sourceFieldDescription = result?.SourceDescriptionList?.FirstOrDefault()?.FirstOrDefault();

            // Builds a lambda that reads LanguageItems.DateMinFailed through its getter, so Format
            // receives the message property as an expression.
            ParameterExpression parameter = Expression.Parameter(typeof(LanguageItems));
            return LocalizedString.Format<LanguageItems>(
                Expression.Lambda<Func<LanguageItems, string>>(
                    Expression.Property(parameter, typeof(LanguageItems)
                        .GetMethod("get_DateMinFailed")
                    ), parameter), LocalizedStringHelper.GetPropertyPathWithRootType(sourceFieldDescription.PropertyList),
                result?.Parameters[0], sourceFieldDescription.Value);
        }

    }
}

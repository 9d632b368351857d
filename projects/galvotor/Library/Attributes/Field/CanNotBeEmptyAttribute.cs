/*
 * Rule requiring a property value that is neither null nor empty in its string form. On success
 * Execute returns an empty wrapper. On failure it adds one ResultInfo carrying the severity, the
 * checked source, this type and GetResult's MethodInfo, so a message can later be built from the
 * ResultInfo alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using galvotor.Library.Language.Helpers;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using JetBrains.Annotations;

namespace galvotor.Library.Attributes.Field
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LanguageDisplayName("Field can not be empty")]
    public class CanNotBeEmptyAttribute : BaseValidationAttribute
    {
        /// <summary>
        /// Severity is not set here, so it keeps the base class default.
        /// </summary>
        public CanNotBeEmptyAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
        public CanNotBeEmptyAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        public override BaseResultInfoWrapper Execute([NotNull] SourceFieldDescription source)
        {
            BaseResultInfoWrapper result = new BaseResultInfoWrapper();

            // A null source also fails. For example, null and "" fail, 0 passes as "0", and
            // whitespace such as " " passes because only emptiness is checked.
            if (source?.Value == null || string.IsNullOrEmpty(source.Value.ToString()))
            {
                ResultInfo resultInfo = new ResultInfo();

                resultInfo.Severity = Severity;
                // One group holding one source, the shape that message builders read as the first
                // entry of the first list.
                resultInfo.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                resultInfo.ResultType = GetType();
                resultInfo.ResultMethod = ReflectionHelper.GetMethodInfo((Func<ResultInfo,ILocalizedString>) GetResult);

                result.ListOfResultInfo.Add(resultInfo);
            }

            return result;
        }

        [LanguageAction("CanNotBeEmpty", Args = new object[] { "PropertyList" },
             Namespace = ResultInfo.AttributeNamespaceBaseObjects)]
        public static ILocalizedString GetResult(ResultInfo result)
        {
            return null;
        }
    }
}

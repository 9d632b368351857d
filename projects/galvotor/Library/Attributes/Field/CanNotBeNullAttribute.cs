/*
 * Rule requiring a property value that is not null. Execute returns an empty wrapper on success;
 * on failure it adds one ResultInfo with the severity, the source, this type and GetResult's
 * MethodInfo, and GetResult here returns null.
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
    [LanguageDisplayName("Field can not be null")]
    public class CanNotBeNullAttribute : BaseValidationAttribute
    {
        /// <summary>
        /// Severity is left at the base class default; only the second constructor sets it.
        /// </summary>
        public CanNotBeNullAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
        public CanNotBeNullAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        public override BaseResultInfoWrapper Execute([NotNull] SourceFieldDescription source)
        {
            BaseResultInfoWrapper result = new BaseResultInfoWrapper();

            // Only null fails: an empty string or zero passes, unlike the empty check. A null
            // source also counts as a null value and is stored as the failing entry.
            if (source?.Value == null)
            {
                ResultInfo resultInfo = new ResultInfo();

                resultInfo.Severity = Severity;
                resultInfo.SourceDescriptionList = new List<List<SourceFieldDescription>> { new List<SourceFieldDescription> { source } };
                resultInfo.ResultType = GetType();
                // Stored as a MethodInfo so the message method can be found from the result later.
                resultInfo.ResultMethod = ReflectionHelper.GetMethodInfo((Func<ResultInfo,ILocalizedString>) GetResult);

                result.ListOfResultInfo.Add(resultInfo);
            }

            return result;
        }

        [LanguageAction("CanNotBeNull", Args = new object[] { "PropertyList" },
             Namespace = ResultInfo.AttributeNamespaceBaseObjects)]
        public static ILocalizedString GetResult(ResultInfo result)
        {
            return null;
        }
    }
}

/*
 * Validation rule declaring that a property may be empty: Execute reports nothing and returns a
 * wrapper with no results, and GetResult returns null.
 */
using System;
using System.Runtime.CompilerServices;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Helpers;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using JetBrains.Annotations;

namespace galvotor.Library.Attributes.Field
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LanguageDisplayName("Field can be empty")]
    public class CanBeEmptyAttribute : BaseValidationAttribute
    {
        /// <summary>
        /// The parameterless form sets Severity to Fail explicitly, while the other form takes it
        /// from the caller; Order defaults to the annotation's source line.
        /// </summary>
        public CanBeEmptyAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
            Severity = SeverityEnum.Fail;
        }
        public CanBeEmptyAttribute(SeverityEnum severity, [CallerLineNumber] int order = 0)
        {
            Severity = severity;
            Order = order;
        }

        public override BaseResultInfoWrapper Execute([NotNull] SourceFieldDescription source)
        {
            return new BaseResultInfoWrapper();
        }

        /// <summary>
        /// Registers the CanBeEmpty language key with a PropertyList argument; Execute here never
        /// yields a ResultInfo that points to this method.
        /// </summary>
        [LanguageAction("CanBeEmpty", Args = new object[] { "PropertyList" }, Namespace = ResultInfo.AttributeNamespaceBaseObjects)]
        public static ILocalizedString GetResult(ResultInfo result)
        {
            return null;
        }
    }
}

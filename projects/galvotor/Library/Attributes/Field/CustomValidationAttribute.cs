/*
 * Lets code report a result with its own key, message and severity instead of checking a field
 * value; the field-based Execute always returns an empty wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Generics;
using galvotor.Library.Language.Serialization;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Attributes.Field
{
    [LanguageDisplayName("Custom validation")]
    public class CustomValidationAttribute : BaseValidationAttribute
    {
        public CustomValidationAttribute()
        {
        }

        public override BaseResultInfoWrapper Execute(SourceFieldDescription source)
        {
            return new BaseResultInfoWrapper();
        }

        /// <summary>
        /// The message is serialized into Parameters[0], its only parameter, and the source list is
        /// left empty because no field is tied to this result.
        /// </summary>
        public BaseResultInfoWrapper Execute(string key, ILocalizedString message, SeverityEnum severity)
        {
            BaseResultInfoWrapper result = new BaseResultInfoWrapper();
            ResultInfo resultInfo = new ResultInfo();

            resultInfo.Key = key;
            resultInfo.Severity = severity;
            resultInfo.Parameters = new List<object> { Serializer.Serialize(message) };
            resultInfo.SourceDescriptionList = new List<List<SourceFieldDescription>>();
            resultInfo.ResultType = GetType();
            resultInfo.ResultMethod =
                ReflectionHelper.GetMethodInfo((Func<ResultInfo, ILocalizedString>)GetResult);

            result.ListOfResultInfo.Add(resultInfo);

            return result;
        }

        public static ILocalizedString GetResult(ResultInfo result)
        {
            // Reads back the serialized string that Execute stored at index 0; a null result
            // passes null to Deserialize.
            return Serializer.Deserialize((string)result?.Parameters[0]);
        }
    }

}

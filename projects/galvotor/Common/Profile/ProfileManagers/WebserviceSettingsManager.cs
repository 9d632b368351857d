/*
 * Adds an endpoint URL check to the base web service profile validation and returns the combined
 * result.
 */
using System;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Base;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Common.Profile.ProfileManagers;

namespace galvotor.Common.Profile.ProfileManagers
{
    public class WebserviceSettingsManager : ProfileManagerBase<WebserviceSettings>
    {

        public WebserviceSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(contractProductId, editor)
        {
        }

        public WebserviceSettingsManager(IProfileObjectEditor editor) : base(null, editor)
        {
        }


        public override ProfileValidationResult Validate(object profileObject)
        {
            ProfileValidationResult result = base.Validate(profileObject);

            if( ! (Uri.TryCreate(Cast(profileObject).EndPoint, UriKind.Absolute, out Uri url) && (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps)))
            {
                result.Add(LanguageManager.GetLanguageItemTranslation((LanguageItems item) => item.WebserviceSettingsManagerInvalidEndpointUrl), ReflectionHelper.PropertyInfoFromExpr((WebserviceSettings x) => x.EndPoint));
            }

            return result;
        }

    }
}

using System.Reflection;
using galvotor.Library.Language.Objects;

namespace galvotor.Common.Objects.Profile
{
    /// <summary>
    /// One message of a profile validation, tied to the property it is about (null for the whole
    /// profile).
    /// </summary>
    public class ProfileValidationMessage
    {
        public ProfileValidationMessage(ILocalizedString validationMessage, PropertyInfo property)
        {
            ValidationMessage = validationMessage;
            Property = property;
        }

        public ILocalizedString ValidationMessage { get; private set; }

        public PropertyInfo Property { get; private set; }
    }
}

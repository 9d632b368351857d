/*
 * Declare what a profile manager supplies for one profile object type: validation, an editor, a
 * default profile wrapper, its manager type and a context id.
 */
using System;

namespace galvotor.Common.Objects.Profile
{
    public interface IProfileManager
    {
        Type ProfileObjectType { get; }

        ProfileValidationResult Validate(object profileObject);
    
        ProfileManagerTypeEnum ProfileManagerType { get; }

        IProfileObjectEditor GetEditor();

        ProfileWrapper CreateDefaultProfile();

        string ContextId { get; }
    }
}

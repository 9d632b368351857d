/*
 * Manages the Galvotor Online transfer profile; the settings type has no fields, so it adds no
 * validation rules of its own.
 */
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Base;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Wrappers;
using galvotor.Library.Language;

namespace galvotor.Common.Profile.ProfileManagers
{
    public class GalvotorOnlineTransferSettingsManager: ProfileManagerBase<GalvotorOnlineTransferSettings>
    {
        public GalvotorOnlineTransferSettingsManager(IProfileObjectEditor editor, string contractProductId) : base(
            contractProductId, editor)
        {
        }

        public GalvotorOnlineTransferSettingsManager(IProfileObjectEditor editor) : base(null, editor)
        {
        }


        /// <summary>
        /// Returns the base validation result unchanged. Cast runs only when base validation has
        /// passed, and its result does not affect the outcome.
        /// </summary>
        public override ProfileValidationResult Validate(object profileObject)
        {
            ProfileValidationResult result = base.Validate(profileObject);

            if (result.IsValid)
            {
                var profileSettings = Cast(profileObject);
            }

            return result;
        }
    }


}

/*
 * Defines a config item whose value is an empty marker object. It carries a contract product id
 * and a profile service, supplied once through the constructor, along with settable Model and Save
 * slots. The constructor also fills in the group, sort order and display name, and sets the item
 * type to Image.
 */
using System;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.Objects.CollectorConfiguration;

namespace galvotor.OffSite.Objects.ConfigItems
{
    public class ProfileConfigItem : ConfigItemBase<ProfileConfigItemValueClass>
    {
        private string _ContractProductId;

        private IProfileService _ProfileService;


        public ProfileConfigItem(Group group, ILocalizedString displayName, string contractProductId, int sortOrder,
            IProfileService profileService)
        {
            _ContractProductId = contractProductId;
            _ProfileService = profileService;
            Group = group;
            SortOrder = sortOrder;
            DisplayName = displayName;
            // The help text reuses the display name, so both show the same localized string.
            HelpText = displayName;
            Type = ConfigItemTypeEnum.Image;
            // Value is never null after construction. It holds an instance of
            // ProfileConfigItemValueClass, which has no members.
            Value = new ProfileConfigItemValueClass();
        }


        public string ContractProductId => _ContractProductId;

        public object Model { get; set; }

        public IProfileService ProfileService => _ProfileService;

        public Save Save { get; set; }
    }

    public class ProfileConfigItemValueClass
    {
    }
}

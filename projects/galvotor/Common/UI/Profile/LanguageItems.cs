/*
 * Declares the localizable texts for the profile list, the profile item editor and the mapping
 * filter forms. Each string property carries a LanguageItem attribute whose argument is its text,
 * and the class inherits from LanguageItemsBase.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.UI.Profile
{
    public class LanguageItems
        : LanguageItemsBase
    {
        public LanguageItems() { }

        [LanguageItem("Cancel")]
        public string ProfileDetailsFormButtonCancelText { get; set; }
        [LanguageItem("Ok")]
        public string ProfileDetailsFormButtonOkText { get; set; }
        [LanguageItem("Save")]
        public string ProfileDetailsFormButtonSaveText { get; set; }
        [LanguageItem("Edit profile")]
        public string ProfileDetailsFormText { get; set; }

        /// <summary>
        /// Unlike the other properties, this setter is internal, so only code in this assembly can
        /// assign this text.
        /// </summary>
        [LanguageItem("Test")]
        public string ProfileItemViewButtonTestProfileText { get; internal set; }
        [LanguageItem("Display name")]
        public string ProfileItemViewLabelDisplayNameText { get; set; }
        [LanguageItem("Profile type")]
        public string ProfileItemViewLabelProfileObjectTypeText { get; set; }
        [LanguageItem("Properties")]
        public string ProfileItemViewPropertiesGroupBoxText { get; set; }

        /// <summary>
        /// The list column headers use their own keys even though their texts match the item view
        /// labels, so the two can be set separately.
        /// </summary>
        [LanguageItem("Display name")]
        public string ProfileListViewColumnProfileDisplayName { get; set; }
        [LanguageItem("Profile type")]
        public string ProfileListViewColumnProfileType { get; set; }

        #region Mapping

        /// <summary>
        /// Texts for the mapping filter editor form and the field picker form.
        /// </summary>
        [LanguageItem("Filter editor form")]
        public string MappingFilterEditorFormText { get; set; }
        [LanguageItem("Ok")]
        public string MappingFilterEditorFormBtnOkText { get; set; }
        [LanguageItem("Cancel")]
        public string MappingFilterEditorFormBtnCancelText { get; set; }
        [LanguageItem("Field picker")]
        public string MappingFilterEditorFormBtnFieldPickerText { get; set; }

        [LanguageItem("Field picker form")]
        public string MappingFilterPickerFormText { get; set; }
        [LanguageItem("Ok")]
        public string MappingFilterPickerFormButtonOkText { get; set; }
        [LanguageItem("Cancel")]
        public string MappingFilterPickerFormButtonCancelText { get; set; }

        #endregion

    }
}

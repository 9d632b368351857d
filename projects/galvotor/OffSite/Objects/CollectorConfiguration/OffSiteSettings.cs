/*
 * Holds the collector's settings as a set of config items, each typed and given a default value
 * the first time it is read. Every property getter creates its backing item on first access and
 * caches it in a field. A setter replaces that item outright, and setting null makes the next read
 * build a fresh default. GetUIDefinition arranges the items into named groups for display and
 * caches the result, so it is built only once per instance.
 */
using System;
using System.Linq.Expressions;
using galvotor.Common.Objects;
using galvotor.Library.ConfigItems;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.SynchronizationObjects;
using galvotor.Storage;

namespace galvotor.OffSite.Objects.CollectorConfiguration
{
    [LanguageDisplayName("Collector")]
    public class OffSiteSettings : BaseConfigItemContainerWithName
    {
        /// <summary>
        /// Each backing field stays null until its getter runs or a value is assigned, and null
        /// always means "create the default on next read".
        /// </summary>
        private ConfigItemBase<string> _OrmTypeInfoCompileId;

        private ConfigItemBase<string> _Name;

        private ConfigItemBase<int> _MaximumAmountOfSimilarMessages;

        private ConfigItemBase<bool> _ShouldSerializeEntityInError;

        private ConfigItemBase<bool> _ImportAllFields;

        private FolderConfigItem _GalvotorDocumentStore;

        private ConfigItemBase<bool> _StoreOwnedByGalvoTor;

        private ConfigItemBase<bool> _RemoveInUseDatabaseEncryption;

        [LanguageDisplayName("Orm type info compile id")]
        public ConfigItemBase<string> OrmTypeInfoCompileId
        {
            get
            {
                // The id is generated once and then cached, so repeated reads on one instance
                // return the same string. A separate instance without an assigned value gets its
                // own new Guid.
                if (_OrmTypeInfoCompileId == null)
                {
                    // Guid.NewGuid().ToString() gives the default 36-character hyphenated form,
                    // such as 8-4-4-4-12 hex digits.
                    _OrmTypeInfoCompileId = new ConfigItemBase<string>
                        {Value = Guid.NewGuid().ToString()};
                    _OrmTypeInfoCompileId.Type = ConfigItemTypeEnum.String;
                }

                return _OrmTypeInfoCompileId;
            }

            set { _OrmTypeInfoCompileId = value; }
        }


        [LanguageDisplayName("Name")]
        public override ConfigItemBase<string> Name
        {
            get
            {
                if (_Name == null)
                {
                    // The default name comes from the localized OffSiteLanguage.Name rather than
                    // from a literal string.
                    _Name = new ConfigItemBase<string> {Value = OffSiteLanguage.Name};
                    _Name.Type = ConfigItemTypeEnum.String;
                }

                return _Name;
            }

            set { _Name = value; }
        }

        [LanguageDisplayName("Maximum amount of similar messages")]
        public ConfigItemBase<int> MaximumAmountOfSimilarMessages
        {
            get
            {
                if (_MaximumAmountOfSimilarMessages == null)
                {
                    // The default limit is 1, so only one message of a similar kind is allowed
                    // unless the value is changed.
                    _MaximumAmountOfSimilarMessages = new ConfigItemBase<int> {Value = 1};
                    _MaximumAmountOfSimilarMessages.Type = ConfigItemTypeEnum.Int;
                }

                return _MaximumAmountOfSimilarMessages;
            }

            set { _MaximumAmountOfSimilarMessages = value; }
        }

        [LanguageDisplayName("Serialize entity in error")]
        public ConfigItemBase<bool> ShouldSerializeEntityInError
        {
            get
            {
                if (_ShouldSerializeEntityInError == null)
                {
                    _ShouldSerializeEntityInError = new ConfigItemBase<bool> {Value = false};
                    _ShouldSerializeEntityInError.Type = ConfigItemTypeEnum.Boolean;
                }

                return _ShouldSerializeEntityInError;
            }

            set { _ShouldSerializeEntityInError = value; }
        }

        [LanguageDisplayName("Import all fields")]
        public ConfigItemBase<bool> ImportAllFields
        {
            get
            {
                if (_ImportAllFields == null)
                {
                    _ImportAllFields = new ConfigItemBase<bool> {Value = false};
                    _ImportAllFields.Type = ConfigItemTypeEnum.Boolean;
                }

                return _ImportAllFields;
            }
            set { _ImportAllFields = value; }
        }

        /// <summary>
        /// Location for documents used by the program in import or export routines.
        /// </summary>
        [LanguageDisplayName("Document store for use by d-basics")]
        [LanguageDescription("This is the location for files used by d-basics in import or export routines.")]
        public FolderConfigItem GalvotorDocumentStore
        {
            get
            {
                if (_GalvotorDocumentStore == null)
                {
                    // Unlike the other items, the folder item gets neither a Value nor a Type
                    // here. Whatever FolderConfigItem sets in its own constructor applies.
                    _GalvotorDocumentStore = new FolderConfigItem();
                }

                return _GalvotorDocumentStore;
            }

            set { _GalvotorDocumentStore = value; }
        }

        /// <summary>
        /// If this is set to true, the program can add and delete files in the directory.
        /// </summary>
        [LanguageDisplayName("Document store owned by d-basics")]
        [LanguageDescription("If this value is set to true, the program can add and delete files in the directory.")]
        public ConfigItemBase<bool> StoreOwnedByGalvoTor
        {
            get
            {
                if (_StoreOwnedByGalvoTor == null)
                {
                    // The item is built in separate statements instead of an object initializer,
                    // but the result matches the other boolean items: false, typed Boolean.
                    _StoreOwnedByGalvoTor = new ConfigItemBase<bool>();
                    _StoreOwnedByGalvoTor.Value = false;
                    _StoreOwnedByGalvoTor.Type = ConfigItemTypeEnum.Boolean;
                }

                return _StoreOwnedByGalvoTor;
            }

            set { _StoreOwnedByGalvoTor = value; }
        }

        [LanguageDisplayName("Remove in use database encryption")]
        public ConfigItemBase<bool> RemoveInUseDatabaseEncryption
        {
            get
            {
                if (_RemoveInUseDatabaseEncryption == null)
                {
                    _RemoveInUseDatabaseEncryption = new ConfigItemBase<bool> {Value = false};
                    _RemoveInUseDatabaseEncryption.Type = ConfigItemTypeEnum.Boolean;
                }

                return _RemoveInUseDatabaseEncryption;
            }
            set { _RemoveInUseDatabaseEncryption = value; }
        }


        private ConfigItemBase<bool> _UseDropoutList;

        [LanguageDisplayName("Use drop out list")]
        public ConfigItemBase<bool> UseDropoutList
        {
            get
            {
                if (_UseDropoutList == null)
                {
                    _UseDropoutList = new ConfigItemBase<bool> {Value = false};
                    _UseDropoutList.Type = ConfigItemTypeEnum.Boolean;
                }

                return _UseDropoutList;
            }
            set { _UseDropoutList = value; }
        }

        private ConfigItemBase<bool> _UsePluginAsDocumentSource;

        [LanguageDisplayName("Use plugin as document source")]
        public ConfigItemBase<bool> UsePluginAsDocumentSource
        {
            get
            {
                if (_UsePluginAsDocumentSource == null)
                {
                    // Both document sources default to true, so with default settings
                    // DocumentSourcePriority decides which one is tried first.
                    _UsePluginAsDocumentSource = new ConfigItemBase<bool> {Value = true};
                    _UsePluginAsDocumentSource.Type = ConfigItemTypeEnum.Boolean;
                }

                return _UsePluginAsDocumentSource;
            }
            set { _UsePluginAsDocumentSource = value; }
        }

        private ConfigItemBase<bool> _UseRecordAsDocumentSource;

        [LanguageDisplayName("Use record as document source")]
        public ConfigItemBase<bool> UseRecordAsDocumentSource
        {
            get
            {
                if (_UseRecordAsDocumentSource == null)
                {
                    _UseRecordAsDocumentSource = new ConfigItemBase<bool> {Value = true};
                    _UseRecordAsDocumentSource.Type = ConfigItemTypeEnum.Boolean;
                }

                return _UseRecordAsDocumentSource;
            }
            set { _UseRecordAsDocumentSource = value; }
        }

        /// <summary>
        /// The numeric values 0 and 1 are explicit, so reordering the members does not change what
        /// a stored number means.
        /// </summary>
        public enum DocumentSourcePriorityEnum
        {
            UsePluginThenRecord = 0,
            UseRecordThenPlugin = 1
        }

        private ConfigItemBase<DocumentSourcePriorityEnum> _DocumentSourcePriority;

        [LanguageDisplayName("Set priority of document sources")]
        public ConfigItemBase<DocumentSourcePriorityEnum> DocumentSourcePriority
        {
            get
            {
                if (_DocumentSourcePriority == null)
                {
                    _DocumentSourcePriority = new ConfigItemBase<DocumentSourcePriorityEnum>();
                    // The default is plugin first, then record.
                    _DocumentSourcePriority.Value = DocumentSourcePriorityEnum.UsePluginThenRecord;
                    // This item is typed SortedList rather than an int or string type, although
                    // its value is a single enum member.
                    _DocumentSourcePriority.Type = ConfigItemTypeEnum.SortedList;
                }

                return _DocumentSourcePriority;
            }
            set { _DocumentSourcePriority = value; }
        }


        /// <summary>
        /// The definition is built only while _UIDefinition is null, so the first call fixes the
        /// layout for the instance. The groups come out as General, Import, Documents, Validation,
        /// Advanced, each listing its elements in the order added.
        /// </summary>
        public override UIDefinitionHolder GetUIDefinition()
        {
            if (_UIDefinition == null)
            {
                var definitionHolder = new UIDefinitionHolder();

                // Each group title is chosen by a lambda over LanguageItems, and each element by a
                // lambda over this class, so renaming a property updates these references at
                // compile time.
                var generalGroup = definitionHolder.AddGroup<LanguageItems>(i => i.General);
                generalGroup.AddElement<OffSiteSettings>(i => i.Name);

                var importGroup = definitionHolder.AddGroup<LanguageItems>(i => i.Import);
                importGroup.AddElement<OffSiteSettings>(i => i.ImportAllFields);

                var documentsGroup = definitionHolder.AddGroup<LanguageItems>(i => i.Documents);
                documentsGroup.AddElement<OffSiteSettings>(i => i.UsePluginAsDocumentSource);
                documentsGroup.AddElement<OffSiteSettings>(i => i.UseRecordAsDocumentSource);
                documentsGroup.AddElement<OffSiteSettings>(i => i.DocumentSourcePriority);
                documentsGroup.AddElement<OffSiteSettings>(i => i.StoreOwnedByGalvoTor);
                documentsGroup.AddElement<OffSiteSettings>(i => i.GalvotorDocumentStore);

                var validationGroup = definitionHolder.AddGroup<LanguageItems>(i => i.Validation);
                validationGroup.AddElement<OffSiteSettings>(i => i.MaximumAmountOfSimilarMessages);
                validationGroup.AddElement<OffSiteSettings>(i => i.UseDropoutList);
                validationGroup.AddElement<OffSiteSettings>(i => i.ShouldSerializeEntityInError);

                var advancedGroup = definitionHolder.AddGroup<LanguageItems>(i => i.Advanced);
                advancedGroup.AddElement<OffSiteSettings>(i => i.OrmTypeInfoCompileId);
                advancedGroup.AddElement<OffSiteSettings>(i => i.RemoveInUseDatabaseEncryption);

                // The holder goes to the base overload, and what it returns is cached and returned
                // on every later call.
                _UIDefinition = base.GetUIDefinition(definitionHolder);
            }

            return _UIDefinition;
        }
    }
}

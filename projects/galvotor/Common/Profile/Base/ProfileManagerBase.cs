/*
 * Describes one kind of profile object: its context id, its optional editor, how to create a
 * default instance and how to check an object's type. The constructor stores the editor and
 * derives the manager type from whether one was given. CreateDefaultProfile wraps a new instance
 * of the generic type, and Validate reports a localized error for objects of another type.
 */
using System;
using galvotor.Common.Objects.Profile;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Common.Profile.Base
{
    public class ProfileManagerBase<TProfileObject> : IProfileManager
    {
        
        public ProfileManagerBase(string contractProductId)
            : this(contractProductId, null)
        {
        }

        public ProfileManagerBase(string contractProductId, IProfileObjectEditor editor)
        {
            this._contractProductId = contractProductId;
            // The single-argument constructor passes a null editor, so it always yields Custom,
            // while any supplied editor yields Default.
            this._type = editor == null ? ProfileManagerTypeEnum.Custom : ProfileManagerTypeEnum.Default;
            this._editor = editor;
        }

        private IProfileObjectEditor _editor;
        private string _contractProductId;
        private ProfileManagerTypeEnum _type;

        public TProfileObject Cast(object profileObject)
        {
            // An object of another type throws InvalidCastException here rather than being
            // reported as Validate does.
            return (TProfileObject)profileObject;
        }

        public virtual string ContextId
        {
            get { return _contractProductId; }
        }

        public virtual ProfileWrapper CreateDefaultProfile()
        {
            return new ProfileWrapper()
            {
                ContextId = ContextId,
                DisplayName = null,
                ProfileObject = Activator.CreateInstance<TProfileObject>()
            };
        }

        public virtual Type ProfileObjectType
        {
            get { return typeof(TProfileObject); }
        }

        public ProfileManagerTypeEnum ProfileManagerType
        {
            get { return _type; }
        }

        public IProfileObjectEditor GetEditor()
        {
            return _editor;
        }

        public virtual ProfileValidationResult Validate(object profileObject)
        {
            var result = new ProfileValidationResult();
            // A matching object returns an empty result, while a mismatched one adds exactly one
            // message naming all three types.
            if (!(profileObject is TProfileObject))
                result.Add(LocalizedString.Format("The profile manager {0} is designed to work with {1}, not with {2}!", LanguageManager.GetDisplayName(GetType()), LanguageManager.GetDisplayName(typeof(TProfileObject)), LanguageManager.GetDisplayName(profileObject.GetType())));
            return result;
        }
    }
}

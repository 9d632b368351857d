/*
 * Runs one profile list for a context id: it loads or builds a ProfileListModel, hands it to a
 * list view or to a modal form, records edits and deletions in the model's change lists, and
 * writes them back through ProfileSynchronizer on Save. LoadView and ShowForm both go through
 * LoadModel first, which sets _contextId and _model, so one of them must run before any other
 * method that reads the model. OpenItemEditor creates the item controller that ApplyItemChanges
 * later reads. DeleteProfile and ApplyItemChanges both mark the controller dirty, and that raises
 * IsDirtyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Common.UI.Profile.Controller.Interfaces;
using galvotor.Common.UI.Profile.Forms;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.UI.WinForms.Mvc;

namespace galvotor.Common.UI.Profile.Controller
{
    public class ProfileListController : IController
    {
        /// <summary>
        /// Private backing delegate for IsDirtyChanged, so SetDirty can invoke it while outside
        /// code can only subscribe or unsubscribe.
        /// </summary>
        private event EventHandler<EventArgs> _isDirtyChanged;
        private string _contextId;
        private readonly IProfileService _profileService;
        private readonly string _languageCode;
        private ProfileListModel _model;
        private IProfileListView _view;
        private ProfileItemController _profileItemController;

        /// <summary>
        /// Only SetDirty writes this, and always with true, so once a change is recorded it stays
        /// set for the life of the controller.
        /// </summary>
        private bool _isDirty;
        public event EventHandler<EventArgs> IsDirtyChanged
        {
            add { _isDirtyChanged += value; }
            remove { _isDirtyChanged -= value; }
        }
        public bool IsDirty
        {
            get { return _isDirty; }
        }
        private void SetIsDirty(bool value)
        {
            _isDirty = value;
        }

        #region constructor

        public ProfileListController(
            IProfileService profileService,
            string languageCode)
        {
            _profileService = profileService;
            _languageCode = languageCode;
        }

        #endregion

        #region properties

        public ProfileListModel Model
        {
            get { return _model; }
        }

        #endregion

        #region methods

        /// <summary>
        /// The item takes the controller's language code, so its ProfileObjectTypeName is localized
        /// in the same language as the list.
        /// </summary>
        internal ProfileItemModel CreateItemModel()
        {
            return new ProfileItemModel(_languageCode);
        }

        /// <summary>
        /// The model is resolved before the view is attached, so SetModel receives the built or
        /// supplied model rather than a null field.
        /// </summary>
        public void LoadView(
            IProfileListView view,
            string contextId,
            ProfileListModel model)
        {
            // Init
            LoadModel(contextId, model);
            _view = view;
            _view.SetController(this);
            // Set the data on the view
            _view.SetModel(_model);
        }

        /// <summary>
        /// A null model means a fresh list is built from the profile service for this context; a
        /// non-null model is used as given.
        /// </summary>
        private void LoadModel(string contextId, ProfileListModel model)
        {
            // Init
            _contextId = contextId;

            // No model specified, build the model from the profile service
            if (model == null)
            {
                _model = ProfileModelFactory.BuildProfileList(_profileService, _contextId, _languageCode);
            }
            // Use the specified model
            else
            {
                _model = model;
            }
        }

        /// <summary>
        /// Passing null to LoadModel always rebuilds the list from the service, replacing any model
        /// set earlier; if no profile has the given id, FirstOrDefault yields null and the form
        /// gets null. The changes are saved only when ShowFor returns true.
        /// </summary>
        public void ShowForm(
            string contextId,
            string offSiteProfileId)
        {
            LoadModel(contextId, null);

            // Create the form
            var profileForm = new ProfileForm();

            // Determine the profile model for the specified offsiteprofile id
            // Find the offSiteProfileModel
            var profileItemModel =
                _model.Profiles
                    .Where(profile => profile.OffSiteProfileId == offSiteProfileId)
                    .FirstOrDefault();

            // Init the form controller
            profileForm.SetController(this);

            // Show the form
            if (profileForm.ShowFor(profileItemModel))
            {
                Save();
            }
        }

        /// <summary>
        /// Each call replaces the previous item controller, so ApplyItemChanges always works on the
        /// editor opened last.
        /// </summary>
        internal void OpenItemEditor(IProfileItemView view, ProfileItemModel profileItemModel)
        {
            _profileItemController = new ProfileItemController(_profileService, _languageCode);
            _profileItemController.Initialize(view, _model.ProfileObjectTypes, profileItemModel, _contextId);
        }

        /// <summary>
        /// Sends the whole model, including its changed and deleted lists, for the context id
        /// stored by the last load.
        /// </summary>
        public void Save()
        {
            ProfileSynchronizer.SyncProfiles(_profileService, _contextId, _model);
        }

        /// <summary>
        /// The item is taken out of ChangedProfiles as well, so it is not also sent as an edit;
        /// List.Remove does nothing when the item is absent, and the item is added to
        /// DeletedProfiles in either case.
        /// </summary>
        internal void DeleteProfile(ProfileItemModel profileItemModel)
        {
            SetDirty();

            _model.Profiles.Remove(profileItemModel);
            _model.ChangedProfiles.Remove(profileItemModel);
            _model.DeletedProfiles.Add(profileItemModel);
        }

        /// <summary>
        /// Returns false when no editor has been opened or the item controller's TrySaveProfile
        /// fails; in that case the dirty flag and the model are left unchanged.
        /// </summary>
        internal bool ApplyItemChanges()
        {
            // Determine if the profile item could be saved
            if (_profileItemController != null && _profileItemController.TrySaveProfile())
            {
                SetDirty();

                // Add changed profile item to model
                _model.ChangedProfiles.Add(_profileItemController.Model);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The event is raised only when the flag goes from false to true, so subscribers are
        /// notified at most once per controller.
        /// </summary>
        private void SetDirty()
        {
            if(!IsDirty)
            {
                SetIsDirty(true);
                _isDirtyChanged?.Invoke(this, new EventArgs());
            }
        }
        
        #endregion
    }
}

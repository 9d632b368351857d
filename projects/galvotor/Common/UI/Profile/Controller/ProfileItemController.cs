/*
 * Drives a profile item editing view on behalf of a profile service. Initialize must run first: it
 * attaches the view, fills its type list and makes a working copy of the caller's model.
 * UpdateForm then chooses the editor and profile object for the current type. Switching type
 * rebuilds the working copy, and TrySaveProfile validates the editor's object and writes it back
 * to the caller's model only when valid. RunProfileTest sends the current editor object to the
 * service.
 */
using System;
using System.Collections.Generic;
using galvotor.Common.Objects;
using galvotor.Common.Objects.Profile;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Common.UI.Profile.Controller.Interfaces;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.UI.WinForms.Mvc;
using galvotor.Library.Wrappers;

namespace galvotor.Common.UI.Profile.Controller
{
  public class ProfileItemController : IController
  {
    /// <summary>
    /// Holds the appType passed to Initialize; every service call uses it as the profile path.
    /// </summary>
    private string _ProfilePath;
    private IProfileService _ProfileService;
    private string _LanguageCode;
    /// <summary>
    /// The caller's model, written only by a successful TrySaveProfile; _CurrentProfileItemModel is
    /// the working copy being edited.
    /// </summary>
    private ProfileItemModel _ProfileItemModel;
    private ProfileItemModel _CurrentProfileItemModel;

    private IProfileItemView _Form;
    public ProfileItemController(IProfileService profileService, string languageCode)
    {
      _ProfileService = profileService;
      _LanguageCode = languageCode;
    }

    public ProfileItemModel Model => _ProfileItemModel;

    public void UpdateProfileObjectType(Type profileObjectType)
    {
      // Choosing the same type again keeps the current edits; only a real change rebuilds the
      // working copy.
      if (profileObjectType != _CurrentProfileItemModel?.ProfileObjectType)
      {
        _CurrentProfileItemModel = ProfileModelFactory.BuildProfileItem(_ProfileService, _LanguageCode, _ProfilePath, profileObjectType);
        // The name already typed in the view is kept across the type change.
        _CurrentProfileItemModel.DisplayName = _Form.DisplayName;

        UpdateForm();
      }
    }

    internal void Initialize(IProfileItemView form, List<ProfileObjectTypeModel> profileObjectTypeModels, ProfileItemModel profileItemModel, string appType)
    {
      _Form = form;
      _ProfileItemModel = profileItemModel;
      _ProfilePath = appType;
      _Form.SetController(this);

      _Form.ProfileObjectTypes = profileObjectTypeModels;

      // Edits go to this copy so the caller's model stays untouched until a valid save.
      _CurrentProfileItemModel = ProfileModelFactory.CopyProfileItem(_ProfileItemModel, _LanguageCode);

      if (_CurrentProfileItemModel.ProfileObjectType != null)
      {
        _Form.SelectedProfileObjectType = _ProfileItemModel.ProfileObjectType;
      }

      UpdateForm();
    }

    private void UpdateForm()
    {
      // The working copy's type wins; the view's selection is used only when the copy has none.
      var selectedProfileObjectType = _CurrentProfileItemModel?.ProfileObjectType ?? _Form.SelectedProfileObjectType;
      if (selectedProfileObjectType == null)
      {
        _Form.ProfileObjectEditor = null;
        return;
      }
      _Form.ProfileObjectEditor = _ProfileService.GetProfileObjectEditor(_ProfilePath, selectedProfileObjectType);
      if (_Form.ProfileObjectEditor == null)
      {
        // Without an editor, the view's CanTest and DisplayName are left as they were.
        return;
      }

      _Form.ProfileObjectEditor.ValidationCallback = ValidationDelegate;
      _Form.CanTest = _ProfileService.CanTestProfile(_ProfilePath, selectedProfileObjectType);
      if (_CurrentProfileItemModel.ProfileObjectType == null)
      {
        // A working copy without a type first receives the service's defaults for the selected
        // type.
        ProfileModelFactory.ApplyDefaultProfile(_CurrentProfileItemModel, _ProfileService, _LanguageCode, _ProfilePath, selectedProfileObjectType);
        _Form.ProfileObjectEditor.ProfileObject = _CurrentProfileItemModel.ProfileObject;
      }
      else
      {
        _Form.ProfileObjectEditor.ProfileObject = _CurrentProfileItemModel.ProfileObject;
      }
      _Form.DisplayName = _CurrentProfileItemModel.DisplayName;
    }

    private ProfileValidationResult ValidationDelegate(object profileObject)
    {
      return _ProfileService.Validate(_ProfilePath, profileObject);
    }

    internal bool TrySaveProfile()
    {
      object profileObject = _Form.ProfileObjectEditor.ProfileObject;
      var filterValidation = ValidationDelegate(profileObject);

      // On invalid input nothing is copied back, and the caller's model keeps its earlier values.
      if (filterValidation.IsValid)
      {
        _ProfileItemModel.DisplayName = _Form.DisplayName;
        _ProfileItemModel.ProfileObject = profileObject;
        // The saved type comes from the working copy, not from the view's current selection.
        _ProfileItemModel.ProfileObjectType = _CurrentProfileItemModel.ProfileObjectType;
      }

      return filterValidation.IsValid;
    }
    internal BaseLocalizableResultWrapper RunProfileTest()
    {
      var profileObject = _Form.ProfileObjectEditor.ProfileObject;
      return _ProfileService.TestProfile(_ProfilePath, profileObject);
    }
  }
}

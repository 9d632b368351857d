using System;
using System.Collections.Generic;
using galvotor.Common.Objects.Profile;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.UI.WinForms.Mvc;

namespace galvotor.Common.UI.Profile.Controller.Interfaces
{
    /// <summary>
    /// The view of one profile that ProfileItemController fills: its name, its type and the
    /// editor of the profile object of that type.
    /// </summary>
    public interface IProfileItemView : IView
    {
        string DisplayName { get; set; }

        IProfileObjectEditor ProfileObjectEditor { get; set; }

        List<ProfileObjectTypeModel> ProfileObjectTypes { get; set; }

        Type SelectedProfileObjectType { get; set; }

        bool CanTest { get; set; }
    }
}

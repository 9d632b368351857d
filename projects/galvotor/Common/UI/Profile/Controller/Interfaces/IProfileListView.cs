using galvotor.Common.UI.Profile.Model;
using galvotor.Library.UI.WinForms.Mvc;

namespace galvotor.Common.UI.Profile.Controller.Interfaces
{
    /// <summary>
    /// The view of the profile list that ProfileListController fills with its model.
    /// </summary>
    public interface IProfileListView : IView
    {
        void SetModel(ProfileListModel model);
    }
}

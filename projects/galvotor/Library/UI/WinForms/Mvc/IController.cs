namespace galvotor.Library.UI.WinForms.Mvc
{
    /// <summary>
    /// Controller side of the MVC system: the object a view receives through IView.SetController
    /// and keeps to pass on what the user does.
    /// </summary>
    public interface IController
    {
    }
}

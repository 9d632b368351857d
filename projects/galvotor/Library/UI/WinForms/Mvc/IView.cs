namespace galvotor.Library.UI.WinForms.Mvc
{
    /// <summary>
    /// View interface that should be implemented by user controls and forms that want to use the 
    /// MVC system.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Receives the controller that will drive this view; implementers keep it for later calls.
        /// </summary>
        void SetController(galvotor.Library.UI.WinForms.Mvc.IController controller);
    }
}

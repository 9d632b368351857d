namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// Asked before a row button is shown; a handler that sets Visible to false hides the button
    /// in that row, and a click there raises nothing.
    /// </summary>
    public class ButtonShowingEventArgs : RowButtonEventArgs
    {
        public ButtonShowingEventArgs(string fieldName, object row) : base(fieldName, row)
        {
        }

        public bool Visible { get; set; } = true;
    }
}

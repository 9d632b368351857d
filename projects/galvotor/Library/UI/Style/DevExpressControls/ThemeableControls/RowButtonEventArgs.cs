namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// A click on a row button: the button column's field name and the row's data object.
    /// </summary>
    public class RowButtonEventArgs : RowEventArgs
    {
        public RowButtonEventArgs(string fieldName, object row) : base(row)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }
}

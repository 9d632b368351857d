namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
    /// <summary>
    /// One entry of a combo box: the text shown and the value stored in the config item.
    /// </summary>
    public class ListItem
    {
        public ListItem(string label, object value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; set; }

        public object Value { get; set; }
    }
}

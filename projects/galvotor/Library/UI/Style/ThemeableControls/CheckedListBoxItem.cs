namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// One entry of a ThemeableCheckedListBox: the shown text and whether it is checked.
    /// </summary>
    public class CheckedListBoxItem
    {
        public string DisplayName { get; set; }

        public bool IsChecked { get; set; }
    }
}

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms
{
    /// <summary>
    /// A grid row holding one text, edited with SimpleTextEditForm.
    /// </summary>
    public class SimpleTextClass
    {
        public SimpleTextClass(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}

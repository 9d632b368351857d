namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms
{
    /// <summary>
    /// A grid row holding one file path, edited with FileLocationEditForm.
    /// </summary>
    public class FileLocationClass
    {
        public FileLocationClass(string fileLocation)
        {
            FileLocation = fileLocation;
        }

        public string FileLocation { get; set; }
    }
}

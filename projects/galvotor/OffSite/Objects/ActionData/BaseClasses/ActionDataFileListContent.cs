namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Data of a file list: the key of the property the list belongs to and the fully qualified
    /// name of the holder type of its files.
    /// </summary>
    public class ActionDataFileListContent
    {
        private string _PropertyName;
        private string _ContentType;

        public ActionDataFileListContent()
        {
        }

        public string PropertyName
        {
            get => _PropertyName;
            set => _PropertyName = value;
        }

        public string ContentType
        {
            get => _ContentType;
            set => _ContentType = value;
        }
    }
}

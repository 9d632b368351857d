namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Holder naming the drop-out database file written for a file list.
    /// </summary>
    public class ActionDataDropOutList : ActionDataHolder<ActionDataDropOutListClass>
    {
        public ActionDataDropOutList()
        {
        }
    }

    public class ActionDataDropOutListClass
    {
        private string _FileName;
        private string _RelatedFileListId;

        public string FileName
        {
            get => _FileName;
            set => _FileName = value;
        }

        /// <summary>
        /// Id of the file list holder the drop-outs belong to.
        /// </summary>
        public string RelatedFileListId
        {
            get => _RelatedFileListId;
            set => _RelatedFileListId = value;
        }
    }
}

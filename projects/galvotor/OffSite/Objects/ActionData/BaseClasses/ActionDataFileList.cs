namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// A list of files of holder type T; the files are its child holders.
    /// </summary>
    public class ActionDataFileList<T> : ActionDataHolder<ActionDataFileListContent> where T : ActionDataHolder<ActionDataFileClass>
    {
        public ActionDataFileList()
        {
        }
    }
}

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Data of one file of an action: the file name (also the name of the entry in the action's
    /// archive), the hash of its content and its position in the file list.
    /// </summary>
    public class ActionDataFileClass : IActionDataFile
    {
        private string _FileName;
        private string _Hash;
        private int _Ordinal;

        public ActionDataFileClass()
        {
        }

        public string FileName
        {
            get => _FileName;
            set => _FileName = value;
        }

        public string Hash
        {
            get => _Hash;
            set => _Hash = value;
        }

        public int Ordinal
        {
            get => _Ordinal;
            set => _Ordinal = value;
        }
    }
}

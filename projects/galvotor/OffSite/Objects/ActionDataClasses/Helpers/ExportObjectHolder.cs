namespace galvotor.OffSite.Objects.ActionDataClasses.Helpers {
    /// <summary>
    /// One record of an export-object file: the record's JSON text in D. The file is an "Objects"
    /// element holding one ExportObjectHolder element per record.
    /// </summary>
    public class ExportObjectHolder {
        private string _D;

        public ExportObjectHolder() {
        }

        public string D {
            get { return this._D; }
            set { this._D = value; }
        }
    }
}

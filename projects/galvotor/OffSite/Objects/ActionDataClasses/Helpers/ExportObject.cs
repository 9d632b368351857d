using System.IO;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Helpers {
    /// <summary>
    /// One exported file of an action: the folder its archive lies in (the contract's export
    /// folder) and the action data holder that names it.
    /// </summary>
    public class ExportObject {
        private DirectoryInfo _ExportPath;
        private IActionDataHolder<ActionDataFileClass> _ActionData;

        public ExportObject() {
        }

        public DirectoryInfo ExportPath {
            get { return this._ExportPath; }
            set { this._ExportPath = value; }
        }

        public IActionDataHolder<ActionDataFileClass> ActionData {
            get { return this._ActionData; }
            set { this._ActionData = value; }
        }
    }
}

/*
 * Pairs a BaseResultInfoWrapper with a string buffer value; both are plain read-write properties
 * with no logic, and both start as null.
 */
using galvotor.Library.Attributes;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters {
    public class ResultHolderForClassTextFileWriter {
        private BaseResultInfoWrapper _ResultInfoWrapper;
        private string _BufferValue;

        public ResultHolderForClassTextFileWriter() {
        }

        public BaseResultInfoWrapper ResultInfoWrapper {
            get { return this._ResultInfoWrapper; }
            set { this._ResultInfoWrapper = value; }
        }

        public string BufferValue {
            get { return this._BufferValue; }
            set { this._BufferValue = value; }
        }
    }
}

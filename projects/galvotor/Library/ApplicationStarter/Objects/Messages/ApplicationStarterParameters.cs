/*
 * Holds the settings that go with a start request. These are one form appearance object and four
 * strings, and every one is read and written through a plain property with no checks, so any
 * string may be null or empty.
 */
using galvotor.Library.UI.Style.FormAppearance;

namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public class ApplicationStarterParameters
    {
        /// <summary>
        /// Starts as a new instance so callers can set its members without creating one first. The
        /// setter still accepts null, and after that reads return null.
        /// </summary>
        private FormAppearanceParameters _formAppearanceParamters = new FormAppearanceParameters();
        public FormAppearanceParameters FormAppearanceParameters
        {
            get { return _formAppearanceParamters; }
            set { _formAppearanceParamters = value; }
        }

        private string _parentApplicationProcessId;
        public string ParentApplicationProcessId
        {
            get { return _parentApplicationProcessId; }
            set { _parentApplicationProcessId = value; }
        }

        private string _assemblyFile;
        public string AssemblyFile
        {
            get { return _assemblyFile; }
            set { _assemblyFile = value; }
        }

        private string _workingDirectory;
        public string WorkingDirectory
        {
            get { return _workingDirectory; }
            set { _workingDirectory = value; }
        }       

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
    }
}

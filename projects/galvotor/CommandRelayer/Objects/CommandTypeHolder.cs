using System;

namespace galvotor.CommandRelayer.Objects
{
    /// <summary>
    /// Serialized with XmlSerializer as one entry of the saved command list; only the properties
    /// its CommandType uses are read.
    /// </summary>
    [Serializable]
    public class CommandTypeHolder
    {
        #region General properties

        /// <summary>
        /// A public parameterless constructor is needed for XmlSerializer to create instances.
        /// </summary>
        public CommandTypeHolder() { }

        public CommandTypesEnum CommandType { get; set; }

        #endregion

        #region Specific properties

        /// <summary>
        /// Executable file like exe or powershell script.
        /// </summary>
        public string LiteralCommandFile { get; set; }

        /// <summary>
        /// Arguments used when running <see cref="LiteralCommandFile"/>.
        /// </summary>
        public string LiteralCommandArguments { get; set; }

        /// <summary>
        /// When true, the list waits for the started program to exit before the next command.
        /// </summary>
        public bool LiteralCommandWaitForExit { get; set; }

        /// <summary>
        /// Archive that needs to be extracted, for example .zip archive.
        /// </summary>
        public string Archive { get; set; }

        /// <summary>
        /// Directory in which source directory should be copied, or too where archive should be extracted.
        /// </summary>
        public string DestinationFolder { get; set; }

        /// <summary>
        /// Source directory that needs to be copied.
        /// </summary>
        public string SourceFolder { get; set; }

        /// <summary>
        /// Used by WaitForProcessEndById; defaults to 0 when absent from the file.
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// Used by WaitTime; -1 waits indefinitely.
        /// </summary>
        public int TimeoutInMs { get; set; }

        #endregion
    }
}

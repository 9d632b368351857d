namespace fendevio.data.oledb
{
    /// <summary>
    /// The OLE DB properties of a command (OleDbCommand.Properties), bound to the command that
    /// made it.
    /// </summary>
    public sealed class OleDbCommandProperties
    {
        private readonly OleDbCommand m_Command;

        internal OleDbCommandProperties(OleDbCommand command)
        {
            m_Command = command;
        }

        /// <summary>
        /// The command these properties belong to.
        /// </summary>
        public OleDbCommand Command
        {
            get { return m_Command; }
        }
    }
}

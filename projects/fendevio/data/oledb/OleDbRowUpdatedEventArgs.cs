/*
 * Event data for the moment after an adapter row update. It passes everything to
 * RowUpdatedEventArgs and re-exposes the stored command typed as OleDbCommand.
 */
using System.Data;
using System.Data.Common;

using fendevio.data.oledb.core;
using fendevio.lib;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb
{
    public sealed class OleDbRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        internal OleDbRowUpdatedEventArgs(DataRow dataRow, OleDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping)
        { }
        
        /// <summary>
        /// A cast, not an 'as' conversion, so a base command of another type would throw
        /// InvalidCastException.
        /// </summary>
        public OleDbCommand Command { get {return (OleDbCommand)base.Command;} } // #b001
    }
}

/*
 * Event data for the moment before an adapter row update. It exposes the command typed as
 * OleDbCommand. It also overrides BaseCommand so that only an OleDbCommand or null can be stored.
 */
using System.Data;
using System.Data.Common;

using fendevio.data.oledb.core;
using fendevio.lib;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb
{
    public sealed class OleDbRowUpdatingEventArgs : RowUpdatingEventArgs
    {
        internal OleDbRowUpdatingEventArgs(DataRow dataRow, OleDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping)
        { }
        
        public OleDbCommand Command
        {
            // A direct cast; the BaseCommand setter keeps anything stored here either null or an
            // OleDbCommand.
            get {return (OleDbCommand)base.Command;} // #b001
            set {base.Command = value;} // #b001
        }
        
        // #b001
        protected override IDbCommand BaseCommand
        {
            get {return base.BaseCommand;}
            set
            {
                OleDbCommand oledb_cmd = value as OleDbCommand;
                // Null passes through and clears the command. A non-null command of another class
                // fails the 'as' test and raises an invalid-argument error.
                if ((oledb_cmd == null) && (value != null))
                {Helper__ThrowArgError__SetCommandWithWrongType("newCommand", value);}
                
                base.BaseCommand = oledb_cmd;
            }
        }
        
        // #b001
        static void Helper__ThrowArgError__SetCommandWithWrongType(string argName, IDbCommand newCmd)
        {
            Core_ExceptionRecord er = new Core_ExceptionRecord(
                fendevio.lib.com.HResultCode.E_INVALIDARG,
                ErrSourceID.OleDbRowUpdatingEventArgs,
                ErrMessageID.common_err__set_command_with_wrong_obj_type__2);
            // The two pushed values fill the message's two arguments: the rejected command's full
            // type name, then OleDbCommand's full type name.
            er.push(newCmd.GetType().FullName).push(Structure_TypeCache.TypeOf__OleDbCommand.FullName);
            
            ThrowSysError.invalid_arg(er, argName);
        }
    }
}

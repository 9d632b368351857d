using System;

namespace fendevio.lib.oledb
{

    /// <summary>
    /// NOTSUPPORTED is zero, so it means that no bit is set and it cannot be tested as a flag.
    /// </summary>
    [FlagsAttribute]
    // property flags indicate the property settability and valid values of a supported data source property, indexes, columns, or rowsets.
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms710175(v=vs.85).aspx
    public enum DBPROPFLAGS : UInt32
    {
        // no flags are set
        // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms710175(v=vs.85).aspx
        NOTSUPPORTED = 0x00000000,

        //The property applies to the column. 
        COLUMN = 0x00000001,

        //The property applies to the OLE DB provider. 
        DATASOURCE = 0x00000002,

        //The property applies to the OLE DB provider's data source creation properties. 
        DATASOURCECREATE = 0x00000004,

        //The property applies to the OLE DB provider's IDBInfo method GetKeywords, GetLiteralInfo, or GetLiteralName methods. 
        DATASOURCEINFO = 0x00000008,

        //The property applies to the OLE DB provider's IDBProperties method SetProperties or GetProperties methods. 
        DBINIT = 0x00000010,

        //The property applies to the OLE DB provider's index properties. 
        INDEX = 0x00000020,

        //The property applies to the OLE DB provider's rowset properties. 
        ROWSET = 0x00000040,

        //The property applies to the OLE DB provider's table properties.
        TABLE = 0x00000080,

        //Deprecated. Provided for backward compatibility. 
        COLUMNOK = 0x00000100,

        //The property's value can be read. 
        READ = 0x00000200,

        //The property's value can be set. 
        WRITE = 0x00000400,

        //A property value must be provided to the provider, either by the consumer or by the OLE DB Cursor Engine, before the data source can initialize. 
        // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms725052(v=vs.85).aspx
        REQUIRED = 0x00000800,

        //Properties for a session, returned from the OLE DB provider's IDBCreateSession::CreateSession, IDBCreateCommand::CreateCommand, or IMDDataset::CreateCommand CreateSession. 
        SESSION = 0x00001000,
        DBPROPFLAGS_NOTSUPPORTED = NOTSUPPORTED, DBPROPFLAGS_DBINIT = DBINIT, DBINITIALIZE = DBINIT
    }

}

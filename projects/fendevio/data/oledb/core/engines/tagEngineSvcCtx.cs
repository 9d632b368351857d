/*
 * Bundles the public connection with its opened core connection so that engine initializers
 * receive both. OLEDB__Initializer.Init takes it by ref and reads the data source info through
 * CoreConnection.
 */
namespace fendevio.data.oledb.core.engines
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal struct tagEngineSvcCtx
{
private readonly OleDbConnection m_Connection;
private readonly Core_Connection__Opened m_CoreConnection;

public tagEngineSvcCtx(OleDbConnection Connection
    , Core_Connection__Opened CoreConnection
    )
{
m_Connection = Connection;
m_CoreConnection = CoreConnection;
}


public OleDbConnection Connection => m_Connection;
public Core_Connection__Opened CoreConnection => m_CoreConnection;

}//end class


}//end namespace

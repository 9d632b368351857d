/*
 * Defines fixed GUID keys under which engine services are registered and looked up through
 * StdImpl_EngineSvcProvider and EngineSvcUtils.QuerySvc. Each value must stay distinct, because
 * one provider's dictionary cannot hold two services under one key.
 */
namespace fendevio.data.oledb.core.engines
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591


internal static class EngineSvcID
{
public static readonly System.Guid
    EngineSvc__FillSchemaRow__DataSourceInformation = new System.Guid(0x15306d1a, 0x473e, 0x4ad5, 0xa6, 0xe9, 0x6f, 0x33, 0xe8, 0x9d, 0x02, 0xdf);

public static readonly System.Guid
    EngineSvc__ObjectIdentifierBuilder = new System.Guid(0x5355be04, 0x9296, 0x408c, 0x9b, 0x5e, 0x7e, 0x97, 0xaf, 0xbc, 0xe5, 0x6d);

public static readonly System.Guid
    EngineSvc__CommandParameterNameBuilder = new System.Guid(0x99a9ea2f, 0x914d, 0x412a, 0xbe, 0xfa, 0xc8, 0x56, 0x67, 0x17, 0x2c, 0x3f);
}//end class


}//end namespace

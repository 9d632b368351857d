/*
 * Builds the service set for OLE DB providers that have no specific handling. Engine-level
 * services come first from DBMS__Initializer. A new provider layered over them then registers a
 * schema row filler that wraps the engine-level one, plus a shared positional parameter name
 * builder. Unlike IBP__Initializer, it makes no provider version check.
 */
using System.Data.OleDb;
using System.Data.Common;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.engines.std_impl;
using fendevio.data.oledb.core.engines.dbms;
namespace fendevio.data.oledb.core.engines.oledb.unknown
{
   internal
   static
   class Unk__Initializer
   {
      public
      static
      EngineSvcProvider
      Init(ref tagEngineSvcCtx ctx)
      {
         EngineSvcProvider my_DBMS_Svcs=DBMS__Initializer.Init(ref ctx);
         StdImpl_EngineSvcProvider my_NewSvcs=new StdImpl_EngineSvcProvider(my_DBMS_Svcs);
         
          #region Regiser Service: EngineSvc__FillSchemaRow__DataSourceInformation
         my_NewSvcs.RegSvc(
            EngineSvcID.EngineSvc__FillSchemaRow__DataSourceInformation,
            Unk_EngineSvc__FillSchemaRow__DataSourceInformation.Create(my_DBMS_Svcs)
         );
          #endregion
          #region Regiser Service: EngineSvc__CommandParameterNameBuilder
         my_NewSvcs.RegSvc(
            EngineSvcID.EngineSvc__CommandParameterNameBuilder,
            Unk_EngineSvc__CommandParameterNameBuilder.Create()
         );
          #endregion
         return my_NewSvcs;
      } //method Init
   } //class Unk__Initializer
} //namespace

/*
 * Builds the engine-level service set for engines that have no specific handling. It registers a
 * schema row filler and an identifier quoting service, each a shared single instance. The provider
 * is constructed with null, whereas the OLE DB-level initializers pass an engine-level provider.
 * The OLE DB-level initializers wrap this set, and their Create calls look up the filler
 * registered here.
 */
using System.Data.OleDb;
using System.Data.Common;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.engines.std_impl;
namespace fendevio.data.oledb.core.engines.dbms.unknown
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
         StdImpl_EngineSvcProvider my_NewSvcs=new StdImpl_EngineSvcProvider(null);
         
          #region Regiser Service: EngineSvc__FillSchemaRow__DataSourceInformation
         my_NewSvcs.RegSvc(
            EngineSvcID.EngineSvc__FillSchemaRow__DataSourceInformation,
            Unk_EngineSvc__FillSchemaRow__DataSourceInformation.Create()
         );
          #endregion
          #region Regiser Service: EngineSvc__ObjectIdentifierBuilder
         my_NewSvcs.RegSvc(
            EngineSvcID.EngineSvc__ObjectIdentifierBuilder,
            Unk_EngineSvc__ObjectIdentifierBuilder.Create()
         );
          #endregion
         return my_NewSvcs;
      } //method Init
   } //class Unk__Initializer
} //namespace

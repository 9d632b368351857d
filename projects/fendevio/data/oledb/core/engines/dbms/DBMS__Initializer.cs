/*
 * Chooses the engine-level service set for an open connection from the DBMS name that the data
 * source reports. The three named engines in DBMS__ID share one initializer under isc_base. Any
 * other name, including a missing one, falls through to the unknown-engine initializer.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core.engines.dbms
{
   internal
   static
   class DBMS__Initializer
   {
      public
      static
      EngineSvcProvider
      Init(ref tagEngineSvcCtx ctx)
      {
         string DBMS_Name=ctx.CoreConnection.Dangerous__GetDataSourceInfo(ctx.Connection).Get2__DBMS_Name();
      
         if(Helper__EqID(DBMS_Name,DBMS__ID.Firebird))
         {
            return fendevio.data.oledb.core.engines.dbms.isc_base.IscBase__Initializer.Init(ref ctx);
         } //if
         if(Helper__EqID(DBMS_Name,DBMS__ID.InterBase))
         {
            return fendevio.data.oledb.core.engines.dbms.isc_base.IscBase__Initializer.Init(ref ctx);
         } //if
         if(Helper__EqID(DBMS_Name,DBMS__ID.Yaffil))
         {
            return fendevio.data.oledb.core.engines.dbms.isc_base.IscBase__Initializer.Init(ref ctx);
         } //if
         return fendevio.data.oledb.core.engines.dbms.unknown.Unk__Initializer.Init(ref ctx);
      } //method Init
      
     #region Private service methods
      private
      static
      bool
      Helper__EqID(string id1,string id2)
      {
         // StringComparer.OrdinalIgnoreCase treats two nulls as equal and treats null as unequal
         // to any string. A null DBMS name therefore matches none of the IDs and reaches the
         // default branch.
         return StringComparer.OrdinalIgnoreCase.Compare(id1,id2)==0;
      } //method Helper__EqID
     #endregion
   } //class DBMS__Initializer
} //namespace
